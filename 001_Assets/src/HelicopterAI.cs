using System.Collections.Generic;
using Irrelevant.Assets.Scripts.Menu;
using Irrelevant.Assets.Scripts.World.Projectile;
using UnityEngine;

/// <summary>
/// A bot: a helicopter flown by the computer on the machine that made it. In Attack it goes for
/// the mission object of the highest Priority that is not on its team (the base of the defence
/// mission), or for the nearest opponent when that one is nearer or when there is no such object
/// (one that shoots it becomes its target); it turns towards its target, keeps at fighting
/// distance and level with it, and fires when it points at it: the gun within its firing
/// distance, rockets from Normal difficulty and homing missiles at Hard. With nothing to fight it
/// flies between random points of its area (MinPositions to MaxPositions). In Wait it hovers where
/// it is (a training target).
/// </summary>
public class HelicopterAI : Helicopter
{
	/// <summary>
	/// The names bots fly under.
	/// </summary>
	public static readonly List<string> BotNames = new List<string>
		{
			"Viper", "Hawk", "Cobra", "Raven", "Falcon", "Ghost", "Wolf", "Hunter", "Shark", "Eagle"
		};

	/// <summary>
	/// Seconds between looks for the nearest opponent.
	/// </summary>
	private const float RetargetSeconds = 2f;

	/// <summary>
	/// The bot keeps about this distance from its target.
	/// </summary>
	private const float FightDistance = 250f;

	/// <summary>
	/// Degrees off the target within which the bot fires.
	/// </summary>
	private const float AimDegrees = 10f;

	/// <summary>
	/// Degrees of heading error that turn the bot at full rate.
	/// </summary>
	private const float FullTurnDegrees = 45f;

	/// <summary>
	/// Height difference that makes the bot climb or descend at full rate.
	/// </summary>
	private const float FullClimbHeight = 50f;

	/// <summary>
	/// A wander point counts as reached this close.
	/// </summary>
	private const float WanderReachedDistance = 100f;

	/// <summary>
	/// Seconds between a Hard bot's homing missiles.
	/// </summary>
	private const float MissileReloadSeconds = 10f;

	private ComplexityDegree complexityDegree = ComplexityDegree.Normal;
	private HelicopterBotState botState = HelicopterBotState.Attack;
	private float missileReloadLeft;
	private Helicopter target;
	private MissionObject missionTarget;
	private float retargetTimer;
	private Vector3 wanderPoint;
	private bool hasWanderPoint;

	public override bool IsAi
	{
		get { return true; }
	}

	public ComplexityDegree ComplexityDegree
	{
		get { return complexityDegree; }
		set { complexityDegree = value; }
	}

	/// <summary>
	/// The corner of the bot's area with the smallest coordinates.
	/// </summary>
	public Vector3 MinPositions { get; set; }

	/// <summary>
	/// The corner of the bot's area with the largest coordinates.
	/// </summary>
	public Vector3 MaxPositions { get; set; }

	public void SetBotState(HelicopterBotState state)
	{
		botState = state;
		target = null;
		hasWanderPoint = false;
	}

	/// <summary>
	/// A bot turns on whoever shoots it.
	/// </summary>
	public override void Hit(int playerId, int damage, int armoryItem, ProjectileType projectileType)
	{
		var attacker = PlayerFactory.GetHelicopter(playerId);
		if (attacker != null && attacker != this)
		{
			target = attacker;
			retargetTimer = RetargetSeconds;
		}
		base.Hit(playerId, damage, armoryItem, projectileType);
	}

	public override void Respawn()
	{
		base.Respawn();
		target = null;
		hasWanderPoint = false;
	}

	protected override void Update()
	{
		if (IsLocal && ControlAxis != null && HelicopterInfo != null && Model != null)
		{
			Steer(Time.unscaledDeltaTime);
		}
		base.Update();
	}

	private void Steer(float deltaTime)
	{
		var axis = ControlAxis;
		axis.Forward = axis.Horizontal = axis.Vertical = axis.Rotation = 0f;
		axis.IsFireBullet = axis.IsFireRocket = axis.IsFireAutoAimingRocket = axis.IsFireIRCM = axis.IsActivateActives = false;
		if (botState == HelicopterBotState.Wait || IsPaused || IsNeedToRespawn || !IsActive)
		{
			return;
		}

		retargetTimer -= deltaTime;
		missileReloadLeft -= deltaTime;
		if (target == null || !target.IsActive || retargetTimer <= 0f)
		{
			target = FindNearestOpponent();
			missionTarget = FindMissionTarget();
			if (target != null && missionTarget != null
				&& Vector3.Distance(Transform.position, missionTarget.transform.position) < Vector3.Distance(Transform.position, target.Transform.position))
			{
				target = null;
			}
			retargetTimer = RetargetSeconds;
		}

		Vector3 goal;
		bool aiming = true;
		if (target != null && target.Model != null && target.Model.Body != null)
		{
			goal = target.Model.Body.position;
			Model.SetCrossHairPoint(goal);
		}
		else if (missionTarget != null)
		{
			goal = missionTarget.transform.position;
			Model.SetCrossHairPoint(goal);
		}
		else
		{
			if (!hasWanderPoint || Vector3.Distance(Transform.position, wanderPoint) < WanderReachedDistance)
			{
				wanderPoint = new Vector3(Random.Range(MinPositions.x, MaxPositions.x), Mathf.Lerp(MinPositions.y, MaxPositions.y, 0.5f), Random.Range(MinPositions.z, MaxPositions.z));
				hasWanderPoint = true;
			}
			goal = wanderPoint;
			aiming = false;
			Model.SetCrossHairPoint(Transform.position + Transform.forward * 500f);
		}

		Vector3 local = Transform.InverseTransformPoint(goal);
		float heading = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
		float distance = Vector3.Distance(Transform.position, goal);
		axis.Rotation = Mathf.Clamp(heading / FullTurnDegrees, -1f, 1f);
		axis.Vertical = Mathf.Clamp((goal.y - Transform.position.y) / FullClimbHeight, -1f, 1f);
		if (!aiming || distance > FightDistance)
		{
			axis.Forward = Mathf.Abs(heading) < 90f ? 1f : 0f;
		}
		else if (distance < FightDistance / 2f)
		{
			axis.Forward = -0.5f;
		}

		if (aiming && Mathf.Abs(heading) < AimDegrees)
		{
			axis.IsFireBullet = distance < FireDistance();
			axis.IsFireRocket = ComplexityDegree != ComplexityDegree.Easy && distance < FireDistance() / 2f;
			// The bot aims its homing missiles itself; the fire button would use the player's lock.
			if (ComplexityDegree == ComplexityDegree.Hard && distance < FireDistance() && missileReloadLeft <= 0f)
			{
				if (target != null)
				{
					FireAutoAimingRocket(target);
				}
				else
				{
					FireAutoAimingRocket(missionTarget);
				}
				missileReloadLeft = MissileReloadSeconds;
			}
		}
	}

	/// <summary>
	/// How far the bot fires its gun: farther on a harder difficulty.
	/// </summary>
	private float FireDistance()
	{
		switch (ComplexityDegree)
		{
			case ComplexityDegree.Easy:
				return 400f;
			case ComplexityDegree.Hard:
				return 800f;
			default:
				return 600f;
		}
	}

	/// <summary>
	/// The mission object of the highest Priority that is not on the bot's team; null when none is
	/// left.
	/// </summary>
	private MissionObject FindMissionTarget()
	{
		MissionObject found = null;
		foreach (var missionObject in MissionManager.Instance.GetMissionObjects().Values)
		{
			if (missionObject.PlayerTeam != PlayerTeam && (found == null || missionObject.Priority > found.Priority))
			{
				found = missionObject;
			}
		}
		return found;
	}

	/// <summary>
	/// The nearest active helicopter that is not on the bot's team (everybody when the bot has
	/// none).
	/// </summary>
	private Helicopter FindNearestOpponent()
	{
		Helicopter nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (var helicopter in PlayerFactory.HelicoptersInScene)
		{
			if (helicopter == null || helicopter == this || !helicopter.IsActive)
			{
				continue;
			}
			if (PlayerTeam != Team.Undefined && helicopter.PlayerTeam == PlayerTeam)
			{
				continue;
			}
			float distance = Vector3.Distance(Transform.position, helicopter.Transform.position);
			if (distance < nearestDistance)
			{
				nearest = helicopter;
				nearestDistance = distance;
			}
		}
		return nearest;
	}
}
