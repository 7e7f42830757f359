using System.Linq;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Enums;

/// <summary>
/// The upgrade levels of the selected helicopter's parameters, the values they give, and buying the
/// next level.
/// </summary>
public static class UpgradeHelper
{
	public static HelicopterUpgradeLevel GetUpgradeLevel(HelicopterUpgradeType helicopterUpgradeType)
	{
		return Profile.Pilot.Helicopter.GetUpgradeLevel(helicopterUpgradeType);
	}

	/// <summary>
	/// The parameter's value at the selected helicopter's level (wear not applied).
	/// </summary>
	public static int GetParameterValueForCurrentHelicopter(HelicopterUpgradeType helicopterUpgradeType)
	{
		return GetData().GetParameterValue(helicopterUpgradeType, GetUpgradeLevel(helicopterUpgradeType));
	}

	/// <summary>
	/// The highest value of the parameter on any model at Level3, the full length of the bars.
	/// </summary>
	public static int GetParameterMaxValue(HelicopterUpgradeType helicopterUpgradeType)
	{
		return HelicopterModelTypeDataFactory.GetAllHelicopterModelTypes()
			.Max(type => HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(type).GetParameterValue(helicopterUpgradeType, HelicopterUpgradeLevel.Level3));
	}

	/// <summary>
	/// What the next level adds to the parameter; 0 at Level3.
	/// </summary>
	public static int GetParameterAdditionlaValue(HelicopterUpgradeType helicopterUpgradeType)
	{
		HelicopterUpgradeLevel level = GetUpgradeLevel(helicopterUpgradeType);
		HelicopterUpgradeLevel nextLevel = GetNextUpgradeLevel(level);
		if (nextLevel == HelicopterUpgradeLevel.WithoutUpgrade)
		{
			return 0;
		}

		HelicopterModelTypeDataBase data = GetData();
		return data.GetParameterValue(helicopterUpgradeType, nextLevel) - data.GetParameterValue(helicopterUpgradeType, level);
	}

	/// <summary>
	/// The name of the parameter in the list of the helicopter's parameters. Plain names: there is
	/// no text key for them.
	/// </summary>
	public static string GetNameForUpgradeTypeParameter(HelicopterUpgradeType helicopterUpgradeType)
	{
		switch (helicopterUpgradeType)
		{
			case HelicopterUpgradeType.Speed:
				return "Speed";
			case HelicopterUpgradeType.Strength:
				return "Strength";
			case HelicopterUpgradeType.Bullet:
				return "Gun";
			case HelicopterUpgradeType.Rocket:
				return "Rockets";
			default:
				return "Missiles";
		}
	}

	/// <summary>
	/// The label of the upgrade icon: the short name of the armory item selected in that slot,
	/// like the icon's picture.
	/// </summary>
	public static string GetNameForUpgradeType(HelicopterUpgradeType helicopterUpgradeType)
	{
		return ArmoryManager.GetShortNameForType(ArmoryManager.GetArmoryItemTypeForUpgradeType(helicopterUpgradeType));
	}

	public static int GetNumberOfStarsForUpgradeLevel(HelicopterUpgradeLevel helicopterUpgradeLevel)
	{
		return (int)helicopterUpgradeLevel;
	}

	/// <summary>
	/// The level after the given one; after Level3 there is none (WithoutUpgrade).
	/// </summary>
	public static HelicopterUpgradeLevel GetNextUpgradeLevel(HelicopterUpgradeLevel helicopterUpgradeLevel)
	{
		switch (helicopterUpgradeLevel)
		{
			case HelicopterUpgradeLevel.WithoutUpgrade:
				return HelicopterUpgradeLevel.Level1;
			case HelicopterUpgradeLevel.Level1:
				return HelicopterUpgradeLevel.Level2;
			case HelicopterUpgradeLevel.Level2:
				return HelicopterUpgradeLevel.Level3;
			default:
				return HelicopterUpgradeLevel.WithoutUpgrade;
		}
	}

	/// <summary>
	/// Level3 is paid in gold, the lower levels in silver.
	/// </summary>
	public static bool IsEnoughMoneyToBuyUpgrade(HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel)
	{
		int price = MoneyHelper.GetCostOfUpgrade(Profile.Pilot.HelicopterModelType, helicopterUpgradeType, helicopterUpgradeLevel, true);
		return helicopterUpgradeLevel == HelicopterUpgradeLevel.Level3 ? price <= Profile.Pilot.Gold : price <= Profile.Pilot.Money;
	}

	/// <summary>
	/// Buys the level for the selected helicopter. Only the next level can be bought; when the
	/// money is short, the not-enough message is shown instead.
	/// </summary>
	public static void BuyUpgrade(HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel)
	{
		PilotHelicopter helicopter = Profile.Pilot.Helicopter;
		if (helicopterUpgradeLevel == HelicopterUpgradeLevel.WithoutUpgrade
			|| GetNextUpgradeLevel(helicopter.GetUpgradeLevel(helicopterUpgradeType)) != helicopterUpgradeLevel)
		{
			return;
		}

		int price = MoneyHelper.GetCostOfUpgrade(helicopter.HelicopterModelType, helicopterUpgradeType, helicopterUpgradeLevel, true);
		bool isGold = helicopterUpgradeLevel == HelicopterUpgradeLevel.Level3;
		if (!IsEnoughMoneyToBuyUpgrade(helicopterUpgradeType, helicopterUpgradeLevel))
		{
			Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(isGold, price);
			return;
		}
		if (isGold)
		{
			Profile.Pilot.Gold -= price;
		}
		else
		{
			Profile.Pilot.Money -= price;
		}

		helicopter.SetUpgradeLevel(helicopterUpgradeType, helicopterUpgradeLevel);
		NetworkManager.LogMoney(MoneyHistoryType.Income, string.Format("Upgrade_{0}_{1}_{2}", helicopter.HelicopterModelType, helicopterUpgradeType, helicopterUpgradeLevel), -price, isGold);
	}

	private static HelicopterModelTypeDataBase GetData()
	{
		return HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.HelicopterModelType);
	}
}
