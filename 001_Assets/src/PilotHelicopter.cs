using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Enums;

/// <summary>
/// A helicopter the pilot owns, as kept in the profile: its model, condition, upgrade levels,
/// paint, sticker, armory and statistics. (The flying helicopter in a game is the Helicopter
/// component.)
/// </summary>
public class PilotHelicopter
{
	/// <summary>
	/// Wear never takes the condition below this, so a worn helicopter still flies.
	/// </summary>
	public const float MinWear = 0.25f;

	private readonly HelicopterUpgradeLevel[] upgradeLevels = new HelicopterUpgradeLevel[5];
	private readonly List<Skin> boughtSkins = new List<Skin>();
	private float wear = 1f;
	private Skin selectedSkin = Skin.Default;
	private int stickerId;
	private bool isBoughtInStore;
	private int flightSeconds;
	private int fragsInSingleplayer;
	private int fragsInMultiplayer;
	private int fragsInTournament;

	public PilotHelicopter(HelicopterModelType helicopterModelType)
	{
		HelicopterModelType = helicopterModelType;
		ArmoryData = new ArmoryData();
	}

	public HelicopterModelType HelicopterModelType { get; private set; }

	/// <summary>
	/// The pilot that owns the helicopter; today's counters of the pilot follow its statistics.
	/// </summary>
	public Pilot Owner { get; set; }

	/// <summary>
	/// The helicopter's armory. ArmoryManager works on the current helicopter's one.
	/// </summary>
	public ArmoryData ArmoryData { get; set; }

	/// <summary>
	/// The condition, from MinWear to 1 (intact). Speed and strength are scaled by it.
	/// </summary>
	public float Wear
	{
		get { return wear; }
		set
		{
			float newWear = value < MinWear ? MinWear : (value > 1f ? 1f : value);
			if (newWear != wear)
			{
				wear = newWear;
				Profile.OnDataChanged();
			}
		}
	}

	public bool NeedToRepair
	{
		get { return wear < 1f; }
	}

	/// <summary>
	/// Silver for repairing the helicopter to intact: the model's full repair cost times the
	/// missing condition, rounded up.
	/// </summary>
	public int RepairCost
	{
		get
		{
			int fullCost = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(HelicopterModelType).RepairCost;
			return (int)System.Math.Ceiling((1f - wear) * fullCost);
		}
	}

	public Skin SelectedSkin
	{
		get { return selectedSkin; }
		set { Profile.Change(ref selectedSkin, value); }
	}

	/// <summary>
	/// The sticker on the helicopter; 0 or less means none.
	/// </summary>
	public int StickerId
	{
		get { return stickerId; }
		set { Profile.Change(ref stickerId, value); }
	}

	/// <summary>
	/// Bought with real money in the store, which gives it the store's special paint.
	/// </summary>
	public bool IsBoughtInStore
	{
		get { return isBoughtInStore; }
		set { Profile.Change(ref isBoughtInStore, value); }
	}

	/// <summary>
	/// Whether the special (store) paint is offered for this helicopter.
	/// </summary>
	public bool IsAvalibleCustomSkin
	{
		get { return isBoughtInStore; }
	}

	/// <summary>
	/// Seconds flown; what is added also counts as today's flight time of the owner.
	/// </summary>
	public int FlightSeconds
	{
		get { return flightSeconds; }
		set
		{
			if (value != flightSeconds)
			{
				if (value > flightSeconds && Owner != null && !Profile.IsLoading)
				{
					Owner.TodayFlightSeconds += value - flightSeconds;
				}

				flightSeconds = value;
				Profile.OnDataChanged();
			}
		}
	}

	public int FragsInSingleplayer
	{
		get { return fragsInSingleplayer; }
		set { Profile.Change(ref fragsInSingleplayer, value); }
	}

	/// <summary>
	/// Kills in online games; what is added also counts as today's online kills of the owner.
	/// </summary>
	public int FragsInMultiplayer
	{
		get { return fragsInMultiplayer; }
		set
		{
			if (value != fragsInMultiplayer)
			{
				if (value > fragsInMultiplayer && Owner != null && !Profile.IsLoading)
				{
					Owner.TodayFragsOnline += value - fragsInMultiplayer;
				}

				fragsInMultiplayer = value;
				Profile.OnDataChanged();
			}
		}
	}

	public int FragsInTournament
	{
		get { return fragsInTournament; }
		set { Profile.Change(ref fragsInTournament, value); }
	}

	/// <summary>
	/// The paints bought for this helicopter (the default paint is not listed).
	/// </summary>
	public IEnumerable<Skin> BoughtSkins
	{
		get { return boughtSkins; }
	}

	public HelicopterUpgradeLevel GetUpgradeLevel(HelicopterUpgradeType helicopterUpgradeType)
	{
		return upgradeLevels[(int)helicopterUpgradeType];
	}

	public void SetUpgradeLevel(HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel)
	{
		if (upgradeLevels[(int)helicopterUpgradeType] != helicopterUpgradeLevel)
		{
			upgradeLevels[(int)helicopterUpgradeType] = helicopterUpgradeLevel;
			Profile.OnDataChanged();
		}
	}

	public bool HasBoughtSkin(Skin skin)
	{
		return boughtSkins.Contains(skin);
	}

	public void AddBoughtSkin(Skin skin)
	{
		if (!boughtSkins.Contains(skin))
		{
			boughtSkins.Add(skin);
			Profile.OnDataChanged();
		}
	}

	/// <summary>
	/// Repairs to intact for RepairCost silver; without enough silver nothing happens.
	/// </summary>
	public void Repair()
	{
		int cost = RepairCost;
		if (!NeedToRepair || Owner == null || Owner.Money < cost)
		{
			return;
		}

		Owner.Money -= cost;
		Wear = 1f;
		NetworkManager.LogMoney(MoneyHistoryType.Income, "Repair_" + HelicopterModelType, -cost, false);
	}
}
