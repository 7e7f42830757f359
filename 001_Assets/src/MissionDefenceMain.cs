/*
 * Runs one mission stage in which the player's team-1 base is attacked by team-2 bots, with the
 * bot count and the base's starting health both set by the mission's complexity degree. Init
 * places the player's helicopter, spawns and registers the base, and spawns the attackers, each
 * subscribed to its own death event. Attacker deaths, base destruction and player deaths all raise
 * OnMissionStateEnded through their handlers. The three score methods then turn the remaining base
 * health, the lives used and the difficulty into money and bonus values.
 */
using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts;
using UnityEngine;

/// <summary>
/// The base-defence stage. Bots of the other team attack the base; the stage ends when the base is
/// destroyed, the player's helicopter dies three times, or every attacker is shot down (IsWon).
/// </summary>
public class MissionDefenceMain : MissionStateBase
{
	/// <summary>
	/// Bots still alive; each is removed when it dies, and an empty list is one condition of IsWon.
	/// </summary>
	private readonly List<HelicopterAI> attackers = new List<HelicopterAI>();
	/// <summary>
	/// Player deaths counted by OnSelfDeath; lives shown are 3 minus this.
	/// </summary>
	private int countSelfDeath;
	private readonly Vector3 basePosition = new Vector3(390, 90, -35);
	private MainTargetObject mainTarget;

	/// <summary>
	/// Scales the bonus by the share of starting health the base kept. If the degree's integer
	/// value is 2, starting health is 200000, and a base left at 100000 on Normal earns 5000 *
	/// 100000 / 200000 = 2500.
	/// </summary>
	public override float GetMissionBonus1()
	{
		// Same starting health formula as LoadBase, so the ratio below compares against the value
		// the base was given.
		var health = 400000f / (int)MissionManager.MissionDescription.ComplexityDegree;
		var result = 0f;
		switch (MissionManager.MissionDescription.ComplexityDegree)
		{
		case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
			result = 3500 * mainTarget.Health / health;
			break;
		case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
			result = 5000 * mainTarget.Health / health;
			break;
		case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
			result =  7000 * mainTarget.Health / health;
			break;
		}

		// Health above the starting value overrides any case result with a fixed penalty.
		if (mainTarget.Health > health)
		{
			result = -10000;
		}

		return result;
	}

	public override float GetMissionBonus2()
	{
		float result = 0;
		if (countSelfDeath < 0)
		{
			countSelfDeath = 10;
		}

		// Each life kept is worth 500, 1000 or 1500 by difficulty; one death on Easy gives (3 - 1)
		// * 500 = 1000. A degree matching no case leaves 0.
		switch (MissionManager.MissionDescription.ComplexityDegree)
		{
		case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
			result = (3 - countSelfDeath) * 500;
			break;
		case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
			result = (3 - countSelfDeath) * 1000;
			break;
		case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
			result = (3 - countSelfDeath) * 1500;
			break;
		}
		return result;
	}

	/// <summary>
	/// Fixed base payout per difficulty; any other degree pays 0.
	/// </summary>
	public override float GetMissionEarning()
	{
		float result = 0;
		switch (MissionManager.MissionDescription.ComplexityDegree)
		{
		case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
			result = 10000;
			break;
		case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
			result = 14500;
			break;
		case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
			result = 18500;
			break;
		}

		return result;
	}

	public override void Init(MissionManager manager)
	{
		base.Init(manager);
		// countSelfDeath is still 0 here, so the display starts at 3.
		GuiManager.Instance.SetLivesText((3 - countSelfDeath).ToString());
	 	InitMineHelicopterPosition();
		// LoadBase runs before LoadAttackers, so mainTarget is set before any attacker death
		// reaches IsWon, which reads its Health.
		LoadBase();
		LoadAttackers();
	}

	/// <summary>
	/// Whether every attacker is down while the base stands and lives are left.
	/// </summary>
	public bool IsWon
	{
		get { return attackers.Count == 0 && mainTarget.Health > 0 && countSelfDeath < 3; }
	}

	private void LoadAttackers()
	{
		// One attacker for each step of difficulty: Easy 1, Normal 2, Hard 3. They fly the MD 500, the
		// model a new pilot starts with.
		var count = (int)MissionManager.MissionDescription.ComplexityDegree;
		var min = MissionManager.MinBotArea;
		var max = MissionManager.MaxBotArea;
		for (var i = 0; i < count; i++)
		{
			// Each bot spawns at a random point inside the manager's box and is given the same box
			// as its flight limits.
			var position = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
			var bot = LoadBot(HelicopterModelType.Md500, position, Team.Team2);
			bot.MinPositions = min;
			bot.MaxPositions = max;
			bot.HelicopterDied += OnAttackerDied;
			attackers.Add(bot);
		}
	}

	private void OnAttackerDied(object sender, System.EventArgs e)
	{
		// A downed attacker does not come back.
		var bot = (HelicopterAI)sender;
		attackers.Remove(bot);
		// IsWon is checked after the removal, so the last death sees an empty list.
		GameObject.Destroy(bot.gameObject);
		if (IsWon)
		{
			OnMissionStateEnded(new System.EventArgs());
		}
	}

	private void InitMineHelicopterPosition()
	{
		var helicopter = PlayerFactory.GetMineHelicopter();
		// Puts the player's helicopter at a fixed start point, (0, 100, 0).
		helicopter.Transform.position = new Vector3(0, 100, 0);
		helicopter.HelicopterDied += OnSelfDeath;
	}

	private void LoadBase()
	{
		// Placed at basePosition, where the destruction explosion is spawned.
		var obj = InstantiateObject("Objects/Missions/Prefabs/base", basePosition, Quaternion.identity);
		mainTarget = obj.GetComponent<MainTargetObject>();
		// Integer value 1 gives 400000, 2 gives 200000, 3 gives about 133333.
		var health = 400000f / (int)MissionManager.MissionDescription.ComplexityDegree;
		// NextMissionObjectIndex hands out a fresh negative id; the same id keys the manager's
		// registry below.
		mainTarget.Init(MissionManager.NextMissionObjectIndex, Team.Team1, health, MissionManager, false);
		mainTarget.Priority = 1;
		mainTarget.MissionObjectDestroyed += OnBaseDestroyed;
		MissionManager.AddMissionObject(mainTarget.UserId, mainTarget);
	}

	private void OnBaseDestroyed(object sender, System.EventArgs e)
	{
		// HD-capable devices get the larger base explosion; others reuse the helicopter explosion
		// at the same spot.
		if (Options.IsHdCapable)
		{
			Instantiate(GameContent.Instance.BaseExplosion, basePosition, Quaternion.identity);
		}
		else
		{
			Instantiate(GameContent.Instance.HelicopterExplosion, basePosition, Quaternion.identity);
		}

		OnMissionStateEnded(new System.EventArgs());
	}

	private void OnSelfDeath(object sender, System.EventArgs e)
	{
		countSelfDeath++;
		GuiManager.Instance.SetLivesText((3 - countSelfDeath).ToString());
		// Tested with == so the stage end fires once, on the third death.
		if (countSelfDeath == 3)
		{
			OnMissionStateEnded(new System.EventArgs());
		}
	}
}
