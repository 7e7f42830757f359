using System;
using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.World.Players.PilotData.FreeBonus;
using Assets.Scripts.World.Players.PilotData.UpgradeBonus;
using Assets.Scripts.World.Players.PilotData.VipStatus;
using Enums;

/// <summary>
/// The player's pilot: name, money, experience (and so rank), the helicopters owned and the one
/// selected, stickers, free bonuses, VIP status and statistics. Every change is reported to Profile,
/// which keeps it in PlayerPrefs.
/// </summary>
public class Pilot
{
	private readonly List<PilotHelicopter> boughtHelicopters = new List<PilotHelicopter>();
	private readonly List<int> stickersId = new List<int>();
	private readonly List<FreeBonusBase> freeBonuses;
	private readonly List<string> completedMissions = new List<string>();
	private int currentHelicopterIndex = -1;
	private string name;
	private int gold;
	private int money;
	private int experience;
	private int avatar;
	private int fuelLevelInBarrel = FuelManager.MaxFuelLevel;
	private DateTime bonusNextDate = DateTime.MinValue;
	private int bonusesCount = 1;
	private string freeBonusesState = string.Empty;
	private int lastTournamentCost;
	private int crashes;
	private int deaths;
	private int deathMatchJoined;
	private int deathMatchLeft;
	private int deathMatchLost;
	private int deathMatchWonNotOnlyBot;
	private int teamWonNotOnlyBot;
	private int victimWonNotOnlyBot;
	private int bulletShotCount;
	private int rocketShotCount;
	private int autoRocketShotCount;
	private int bulletHitCount;
	private int rocketHitCount;
	private int autoRocketHitCount;
	private int todayFlightSeconds;
	private int todayFragsOnline;
	private VipStatusBase vipStatus;

	public Pilot(string name)
	{
		this.name = name;
		freeBonuses = new List<FreeBonusBase>
		{
			new FreeBonusDaily(),
			new FreeBonusCrashes(),
			new FreeBonusDailyFlight(),
			new FreeBonusDailyOnlineFrags(),
			new FreeBonusOnlineWins(),
			new FreeBonusNormalMissions(),
			new FreeBonusHardMissions(),
			new FreeBonusOnlineFragsOnAT99(),
			new FreeBonusOnlineFragsOnX2(),
			new FreeBonusFacebook(),
			new FreeBonusShareInSocialNetwork(),
			new FreeBonusHdVersion()
		};
	}

	#region Identity and money

	public string Name
	{
		get { return name; }
		set { Profile.Change(ref name, value); }
	}

	public int Avatar
	{
		get { return avatar; }
		set { Profile.Change(ref avatar, value); }
	}

	public int Gold
	{
		get { return gold; }
		set { Profile.Change(ref gold, value); }
	}

	/// <summary>
	/// Silver.
	/// </summary>
	public int Money
	{
		get { return money; }
		set { Profile.Change(ref money, value); }
	}

	/// <summary>
	/// Reaching a new rank pays that rank's gold reward (for each rank passed).
	/// </summary>
	public int Experience
	{
		get { return experience; }
		set
		{
			if (value == experience)
			{
				return;
			}

			Rank oldRank = Rank;
			experience = value;
			if (!Profile.IsLoading)
			{
				for (int rank = (int)oldRank + 1; rank <= (int)Rank; rank++)
				{
					int reward = RankHelper.GetGoldRewardForRank((Rank)rank);
					Gold += reward;
					NetworkManager.LogMoney(MoneyHistoryType.Bonus, "Rank_" + (Rank)rank, reward, true);
				}
			}

			Profile.OnDataChanged();
		}
	}

	public Rank Rank
	{
		get { return RankHelper.GetRankByExperience(experience); }
	}

	/// <summary>
	/// Adds experience, doubled while the experience boost is on.
	/// </summary>
	public void AddExperienceWithBonuses(int experienceToAdd)
	{
		int factor = UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Xp) ? 2 : 1;
		Experience += experienceToAdd * factor;
	}

	/// <summary>
	/// Adds silver, doubled while the silver boost is on, and returns what was added.
	/// </summary>
	public int AddMoneyWithBonuses(int moneyToAdd)
	{
		int factor = UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Silver) ? 2 : 1;
		int added = moneyToAdd * factor;
		Money += added;
		return added;
	}

	/// <summary>
	/// The gold paid to enter the last tournament; the prize is worked out from it.
	/// </summary>
	public int LastTournamentCost
	{
		get { return lastTournamentCost; }
		set { Profile.Change(ref lastTournamentCost, value); }
	}

	/// <summary>
	/// Seconds of flight left in the fuel barrel.
	/// </summary>
	public int FuelLevelInBarrel
	{
		get { return fuelLevelInBarrel; }
		set { Profile.Change(ref fuelLevelInBarrel, value); }
	}

	public VipStatusBase VipStatus
	{
		get { return vipStatus; }
		set
		{
			vipStatus = value;
			Profile.OnDataChanged();
		}
	}

	public bool HasVipStatus
	{
		get { return vipStatus != null && vipStatus.SecondsLeft > 0; }
	}

	#endregion

	#region Helicopters

	/// <summary>
	/// The helicopters owned, in the order the hangar steps through them.
	/// </summary>
	public List<PilotHelicopter> BoughtHelicopters
	{
		get { return boughtHelicopters; }
	}

	public int HelicoptersCount
	{
		get { return boughtHelicopters.Count; }
	}

	public bool NoHelicopters
	{
		get { return boughtHelicopters.Count == 0; }
	}

	/// <summary>
	/// The selected helicopter, or null when none is owned.
	/// </summary>
	public PilotHelicopter Helicopter
	{
		get { return currentHelicopterIndex >= 0 && currentHelicopterIndex < boughtHelicopters.Count ? boughtHelicopters[currentHelicopterIndex] : null; }
	}

	public HelicopterModelType HelicopterModelType
	{
		get { return Helicopter.HelicopterModelType; }
	}

	public bool HelicopterBoughtInStore
	{
		get { return Helicopter.IsBoughtInStore; }
	}

	public int CurrentHelicopterIndex
	{
		get { return currentHelicopterIndex; }
	}

	/// <summary>
	/// Selects the helicopter at the index and hands its armory to ArmoryManager.
	/// </summary>
	public void SelectHelicopter(int index)
	{
		if (index < 0 || index >= boughtHelicopters.Count)
		{
			return;
		}

		ArmoryManager.SetData(boughtHelicopters[index].ArmoryData);
		Profile.Change(ref currentHelicopterIndex, index);
	}

	public void AddHelicopter(PilotHelicopter helicopter)
	{
		helicopter.Owner = this;
		boughtHelicopters.Add(helicopter);
		Profile.OnDataChanged();
	}

	/// <summary>
	/// Removes the helicopter; the one before it (or the first) becomes selected.
	/// </summary>
	public void RemoveHelicopter(PilotHelicopter helicopter)
	{
		int index = boughtHelicopters.IndexOf(helicopter);
		if (index < 0)
		{
			return;
		}

		boughtHelicopters.RemoveAt(index);
		helicopter.Owner = null;
		currentHelicopterIndex = -1;
		if (boughtHelicopters.Count > 0)
		{
			SelectHelicopter(index > 0 ? index - 1 : 0);
		}

		Profile.OnDataChanged();
	}

	#endregion

	#region Stickers, bonuses, missions

	/// <summary>
	/// The stickers the pilot owns.
	/// </summary>
	public List<int> StickersId
	{
		get { return stickersId; }
	}

	public List<FreeBonusBase> FreeBonuses
	{
		get { return freeBonuses; }
	}

	/// <summary>
	/// The claimed state count of each free bonus, ';'-terminated in FreeBonuses order.
	/// </summary>
	public string FreeBonusesState
	{
		get { return freeBonusesState; }
		set { Profile.Change(ref freeBonusesState, value ?? string.Empty); }
	}

	/// <summary>
	/// The day the daily bonus moves on next.
	/// </summary>
	public DateTime BonusNextDate
	{
		get { return bonusNextDate; }
		set { Profile.Change(ref bonusNextDate, value); }
	}

	/// <summary>
	/// The day (1 to 30) of the daily bonus cycle.
	/// </summary>
	public int BonusesCount
	{
		get { return bonusesCount; }
		set { Profile.Change(ref bonusesCount, value); }
	}

	public int TodayFlightSeconds
	{
		get { return todayFlightSeconds; }
		set { Profile.Change(ref todayFlightSeconds, value); }
	}

	public int TodayFragsOnline
	{
		get { return todayFragsOnline; }
		set { Profile.Change(ref todayFragsOnline, value); }
	}

	/// <summary>
	/// Completed missions, each as "key|difficulty" (see MissionHelper).
	/// </summary>
	public List<string> CompletedMissions
	{
		get { return completedMissions; }
	}

	#endregion

	#region Statistics

	/// <summary>
	/// Seconds flown in all helicopters.
	/// </summary>
	public int FlightSeconds
	{
		get
		{
			int result = 0;
			foreach (PilotHelicopter helicopter in boughtHelicopters)
			{
				result += helicopter.FlightSeconds;
			}

			return result;
		}
	}

	/// <summary>
	/// Players killed online, in all helicopters (tournament kills are counted there too).
	/// </summary>
	public int FragsOnPlayers
	{
		get
		{
			int result = 0;
			foreach (PilotHelicopter helicopter in boughtHelicopters)
			{
				result += helicopter.FragsInMultiplayer;
			}

			return result;
		}
	}

	public int Crashes
	{
		get { return crashes; }
		set { Profile.Change(ref crashes, value); }
	}

	public int Deaths
	{
		get { return deaths; }
		set { Profile.Change(ref deaths, value); }
	}

	public int DeathMatchJoined
	{
		get { return deathMatchJoined; }
		set { Profile.Change(ref deathMatchJoined, value); }
	}

	public int DeathMatchLeft
	{
		get { return deathMatchLeft; }
		set { Profile.Change(ref deathMatchLeft, value); }
	}

	public int DeathMatchLost
	{
		get { return deathMatchLost; }
		set { Profile.Change(ref deathMatchLost, value); }
	}

	public int DeathMatchWonNotOnlyBot
	{
		get { return deathMatchWonNotOnlyBot; }
		set { Profile.Change(ref deathMatchWonNotOnlyBot, value); }
	}

	public int TeamWonNotOnlyBot
	{
		get { return teamWonNotOnlyBot; }
		set { Profile.Change(ref teamWonNotOnlyBot, value); }
	}

	public int VictimWonNotOnlyBot
	{
		get { return victimWonNotOnlyBot; }
		set { Profile.Change(ref victimWonNotOnlyBot, value); }
	}

	public int BulletShotCount
	{
		get { return bulletShotCount; }
		set { Profile.Change(ref bulletShotCount, value); }
	}

	public int RocketShotCount
	{
		get { return rocketShotCount; }
		set { Profile.Change(ref rocketShotCount, value); }
	}

	public int AutoRocketShotCount
	{
		get { return autoRocketShotCount; }
		set { Profile.Change(ref autoRocketShotCount, value); }
	}

	public int BulletHitCount
	{
		get { return bulletHitCount; }
		set { Profile.Change(ref bulletHitCount, value); }
	}

	public int RocketHitCount
	{
		get { return rocketHitCount; }
		set { Profile.Change(ref rocketHitCount, value); }
	}

	public int AutoRocketHitCount
	{
		get { return autoRocketHitCount; }
		set { Profile.Change(ref autoRocketHitCount, value); }
	}

	#endregion
}
