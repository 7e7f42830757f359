using Irrelevant.Assets.Scripts.World.Projectile;
using UnityEngine;

/// <summary>
/// An air-defence launcher of a mission (ПВО), a mission object: once the mission has set it up
/// (Init), it fires a homing missile at the player's helicopter whenever that flies within range
/// and the launcher has reloaded. The mission switches it off while paused (Enabled).
/// </summary>
public class PvoRocketObject : MissionObject
{
	public float Range = 1500f;
	public float ReloadSeconds = 8f;
	public int Damage = 100;
	public float MissileSpeed = 300f;

	private float reloadLeft;

	protected override void Update()
	{
		if (manager == null)
		{
			return;
		}
		reloadLeft -= Time.unscaledDeltaTime;
		if (reloadLeft > 0f)
		{
			return;
		}

		var target = PlayerFactory.GetMineHelicopter();
		if (target == null || !target.IsActive || target.PlayerTeam == PlayerTeam)
		{
			return;
		}
		Vector3 start = Transform.position + Vector3.up * 5f;
		Vector3 toTarget = target.Transform.position - start;
		if (toTarget.magnitude > Range)
		{
			return;
		}

		ProjectileFactory.FireRocketWithAutoAiming(ProjectileType.RocketWithAutoAiming, start, toTarget.normalized, UserId, Damage, MissileSpeed, target.UserOrderNamber);
		reloadLeft = ReloadSeconds;
	}
}
