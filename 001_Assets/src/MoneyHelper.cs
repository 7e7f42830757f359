using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.Price;
using Assets.Scripts.World.Players.PilotData.VipStatus;

/// <summary>
/// Prices of upgrades and repairs, money checks, and money and time written for the screen. Silver is
/// Profile.Pilot.Money, gold is Profile.Pilot.Gold.
/// </summary>
public static class MoneyHelper
{
	/// <summary>
	/// The share of the price paid back when a helicopter is sold.
	/// </summary>
	public const float MoneyBackPercentage = 0.5f;

	private static readonly HelicopterUpgradeLevel[] UpgradeLevels =
	{
		HelicopterUpgradeLevel.Level1,
		HelicopterUpgradeLevel.Level2,
		HelicopterUpgradeLevel.Level3
	};

	/// <summary>
	/// The purchase dialog (the bank and the other bonuses, where the free bonuses are taken) is
	/// part of every edition built here; what the bank offers depends on the store's products.
	/// </summary>
	public static bool IsPurchasePageAvailable
	{
		get { return true; }
	}

	/// <summary>
	/// The amount with thousands separators, e.g. 1250000 as "1,250,000".
	/// </summary>
	public static string GetFormattedMoneyString(this int money)
	{
		return money.ToString("N0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The amount followed by its currency, e.g. "1,500 Silver" or "20 Gold".
	/// </summary>
	public static string GetFormattedMoneyString(this int money, bool isSilver)
	{
		LocalizationKey currency = isSilver ? LocalizationKey.Silver : LocalizationKey.Gold;
		return string.Format("{0} {1}", GetFormattedMoneyString(money), LocalizationManager.ToLocalizedString(currency));
	}

	/// <summary>
	/// A duration in seconds as hours, minutes and seconds, each part shown when its flag is set; a part
	/// left out is carried into the next smaller one shown. Example: 5430 seconds with all three is
	/// "1h 30m 30s", with hours and minutes "1h 30m".
	/// </summary>
	public static string GetFormattedTimeHourMinutesString(int seconds, bool showHours, bool showMinutes, bool showSeconds)
	{
		int rest = seconds < 0 ? 0 : seconds;
		var parts = new List<string>();
		if (showHours)
		{
			parts.Add(FormatTimePart(rest / 3600, parts.Count > 0, LocalizationKey.Hours));
			rest %= 3600;
		}

		if (showMinutes)
		{
			parts.Add(FormatTimePart(rest / 60, parts.Count > 0, LocalizationKey.Minutes));
			rest %= 60;
		}

		if (showSeconds)
		{
			parts.Add(FormatTimePart(rest, parts.Count > 0, LocalizationKey.Seconds));
		}

		return string.Join(" ", parts.ToArray());
	}

	public static bool IsEnoughGoldToBuy(int price)
	{
		return Profile.Pilot.Gold >= price;
	}

	/// <summary>
	/// Whether the pilot has the helicopter's price, less the discount, in the helicopter's currency.
	/// </summary>
	public static bool IsEnoughMoneyToBuyHelicopter(HelicopterModelType helicopterModelType, int discountInPercentages)
	{
		HelicopterModelTypeDataBase data = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
		int price = PriceManager.GetPriceWithDiscount(data.Cost, discountInPercentages);
		return data.IsGold ? Profile.Pilot.Gold >= price : Profile.Pilot.Money >= price;
	}

	/// <summary>
	/// The model's price of one upgrade level (levels 1 and 2 in silver, level 3 in gold, nothing for
	/// WithoutUpgrade). The price charged (withVipDiscount) takes the VIP armory discount off.
	/// </summary>
	public static int GetCostOfUpgrade(HelicopterModelType helicopterModelType, HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel, bool withVipDiscount = false)
	{
		int cost = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).GetUpgradeCost(helicopterUpgradeType, helicopterUpgradeLevel);
		return withVipDiscount ? PriceManager.GetPriceWithDiscount(cost, VipStatusHelper.ArmoryDiscountInPercentages) : cost;
	}

	/// <summary>
	/// The list prices of every upgrade level the current helicopter has, added up (part of a sale's
	/// refund).
	/// </summary>
	public static int GetCostOfAllUpgradesForCurrentPilot()
	{
		int total = 0;
		HelicopterModelType helicopterModelType = Profile.Pilot.HelicopterModelType;
		foreach (HelicopterUpgradeType helicopterUpgradeType in Enum.GetValues(typeof(HelicopterUpgradeType)))
		{
			HelicopterUpgradeLevel owned = UpgradeHelper.GetUpgradeLevel(helicopterUpgradeType);
			foreach (HelicopterUpgradeLevel level in UpgradeLevels)
			{
				if ((int)level <= (int)owned)
				{
					total += GetCostOfUpgrade(helicopterModelType, helicopterUpgradeType, level);
				}
			}
		}

		return total;
	}

	/// <summary>
	/// Silver for repairing the current helicopter to intact (the price its Repair charges).
	/// </summary>
	public static int GetCostOfRepair()
	{
		return Profile.Pilot.Helicopter.RepairCost;
	}

	private static string FormatTimePart(int value, bool afterLargerPart, LocalizationKey unit)
	{
		string number = afterLargerPart ? value.ToString("00", CultureInfo.InvariantCulture) : value.ToString(CultureInfo.InvariantCulture);
		return number + LocalizationManager.ToLocalizedString(unit);
	}
}
