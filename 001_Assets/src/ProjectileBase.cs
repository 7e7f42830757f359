using Irrelevant.Assets.Scripts.World.Projectile;
using UnityEngine;

/// <summary>
/// A flying projectile, spawned by ProjectileFactory on every player's machine: it flies straight
/// at its speed (a homing missile turns towards its target, or towards the target's decoys),
/// checks its path each frame, and on a hit shows the explosion through ProjectileFactory, which
/// also removes it. The damage is done only on the machine of the one who fired (a negative
/// player id is a mission object, which fires on this machine), so a hit counts once.
/// </summary>
public class ProjectileBase : UnityBehaviour
{
	/// <summary>
	/// Seconds a bullet or rocket flies before it is removed.
	/// </summary>
	private const float LifeTime = 3f;

	/// <summary>
	/// Seconds a homing missile flies before it is removed.
	/// </summary>
	private const float HomingLifeTime = 15f;

	/// <summary>
	/// How fast a homing missile turns: the change of its direction per second.
	/// </summary>
	private const float HomingTurnRate = 1.5f;

	private float timeLeft;
	private bool isDead;
	private bool isWaitingForExplosion;

	public ProjectileType Type { get; private set; }

	public ArmoryItem ArmoryItemType { get; private set; }

	/// <summary>
	/// The projectile's id in ProjectileFactory.
	/// </summary>
	public int Id { get; private set; }

	/// <summary>
	/// Who fired: a helicopter's UserOrderNamber, or a mission object's (negative) id.
	/// </summary>
	public int PlayerId { get; private set; }

	/// <summary>
	/// The helicopter (or negative: mission object) a homing missile chases; 0 for none.
	/// </summary>
	public int TargetUserId { get; private set; }

	public int Damage { get; private set; }

	public float Speed { get; private set; }

	public void Init(ProjectileType type, int uniqueId, int playerId, int damage, float speed, int fireTargetUserId, int armoryType)
	{
		Type = type;
		Id = uniqueId;
		PlayerId = playerId;
		Damage = damage;
		Speed = speed;
		TargetUserId = fireTargetUserId;
		ArmoryItemType = (ArmoryItem)armoryType;
		timeLeft = type == ProjectileType.RocketWithAutoAiming ? HomingLifeTime : LifeTime;
		isDead = false;
		isWaitingForExplosion = false;
	}

	/// <summary>
	/// Called just before the projectile is removed (it hit or flew out its time).
	/// </summary>
	protected virtual void PrepareDeath()
	{
	}

	protected override void Update()
	{
		if (ProjectileFactory.Instance == null)
		{
			return;
		}

		float deltaTime = Time.unscaledDeltaTime;
		if (isDead)
		{
			// A homing missile that hit here, fired elsewhere, waits for the shooter's explosion,
			// but no longer than its flight time.
			if (isWaitingForExplosion)
			{
				timeLeft -= deltaTime;
				if (timeLeft <= 0f)
				{
					isWaitingForExplosion = false;
					ProjectileFactory.Instance.RemoveProjectile(Id);
				}
			}
			return;
		}

		if (Type == ProjectileType.RocketWithAutoAiming)
		{
			TurnToTarget(deltaTime);
		}

		Vector3 start = Transform.position;
		Vector3 step = Transform.forward * Speed * deltaTime;
		RaycastHit hit;
		if (step.sqrMagnitude > 0f && Physics.Raycast(start, step, out hit, step.magnitude) && !IsShooter(hit.collider))
		{
			Transform.position = hit.point;
			OnHit(hit.collider, hit.point);
			return;
		}

		Transform.position = start + step;
		timeLeft -= deltaTime;
		if (timeLeft <= 0f || GameContent.OutWorld(Transform.position))
		{
			isDead = true;
			PrepareDeath();
			ProjectileFactory.Instance.RemoveProjectile(Id);
		}
	}

	private static T FindInParents<T>(Transform transform) where T : Component
	{
		while (transform != null)
		{
			var component = transform.GetComponent<T>();
			if (component != null)
			{
				return component;
			}
			transform = transform.parent;
		}
		return null;
	}

	private bool IsShooter(Collider collider)
	{
		var helicopter = FindInParents<Helicopter>(collider.transform);
		return helicopter != null && helicopter.UserOrderNamber == PlayerId;
	}

	/// <summary>
	/// Whether this machine does the projectile's damage: the shooter's own machine.
	/// </summary>
	private bool IsShotHere()
	{
		if (PlayerId < 0)
		{
			return true;
		}
		var shooter = PlayerFactory.GetHelicopter(PlayerId);
		return shooter != null && shooter.IsLocal;
	}

	private void OnHit(Collider collider, Vector3 point)
	{
		isDead = true;
		bool isShotHere = IsShotHere();
		if (isShotHere)
		{
			DoDamage(collider);
		}

		PrepareDeath();
		switch (Type)
		{
			case ProjectileType.Bullet:
				ProjectileFactory.Instance.ShowBulletExplosion(collider, Id, point);
				break;
			case ProjectileType.Rocket:
				ProjectileFactory.Instance.ShowRocketExplosion(collider, Id, point);
				break;
			default:
				// A homing missile's explosion goes to every player from the shooter's machine; the
				// others wait for it with their copy stopped.
				if (isShotHere)
				{
					ProjectileFactory.Instance.ShowAutoAimingRockerExplosion(collider, Id, point);
				}
				else
				{
					isWaitingForExplosion = true;
				}
				break;
		}
	}

	private void DoDamage(Collider collider)
	{
		var helicopter = FindInParents<Helicopter>(collider.transform);
		if (helicopter != null)
		{
			helicopter.Hit(PlayerId, Damage, (int)ArmoryItemType, Type);
			return;
		}

		var missionObject = FindInParents<MissionObject>(collider.transform);
		if (missionObject != null)
		{
			var shooter = PlayerFactory.GetHelicopter(PlayerId);
			if (shooter != null)
			{
				missionObject.HitTeam(shooter.PlayerTeam, Damage);
			}
			else if (missionObject.UserId != PlayerId)
			{
				missionObject.Hit(PlayerId, Damage);
			}
			return;
		}

		var barrel = FindInParents<Barrel>(collider.transform);
		if (barrel != null)
		{
			barrel.Hit(PlayerId, Damage);
		}
	}

	/// <summary>
	/// Turns the missile towards a decoy of its target if one burns, else towards the target.
	/// </summary>
	private void TurnToTarget(float deltaTime)
	{
		Vector3 aim;
		if (!IRCMManager.TryGetDecoyPosition(TargetUserId, out aim))
		{
			if (TargetUserId > 0)
			{
				var target = PlayerFactory.GetHelicopter(TargetUserId);
				if (target == null)
				{
					return;
				}
				aim = target.Transform.position;
			}
			else if (TargetUserId < 0 && MissionManager.Instance != null)
			{
				var target = MissionManager.Instance.GetMissionObjectById(TargetUserId);
				if (target == null)
				{
					return;
				}
				aim = target.transform.position;
			}
			else
			{
				return;
			}
		}

		Vector3 direction = Transform.forward;
		Vector3 wanted = (aim - Transform.position).normalized;
		direction += (wanted - direction).normalized * Mathf.Min(HomingTurnRate * deltaTime, (wanted - direction).magnitude);
		if (direction.sqrMagnitude > 0f)
		{
			Transform.forward = direction.normalized;
		}
	}
}
