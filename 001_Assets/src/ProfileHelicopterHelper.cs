using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.Utils.Price;
using Enums;

/// <summary>
/// The pilot's collection of helicopters: which are owned and which are for sale, stepping
/// through them in the hangar, buying and selling.
/// </summary>
public static class ProfileHelicopterHelper
{
	/// <summary>
	/// The models the shop offers now: those sold and not owned, from the lowest rank up.
	/// </summary>
	public static List<HelicopterModelType> HelicoptersForShop
	{
		get { return GetHelicoptersAvailableForSale(); }
	}

	public static bool IsHelicopterFirstInCollection
	{
		get { return Profile.Pilot.CurrentHelicopterIndex <= 0; }
	}

	public static bool IsHelicopterLastInCollection
	{
		get { return Profile.Pilot.CurrentHelicopterIndex >= Profile.Pilot.HelicoptersCount - 1; }
	}

	/// <summary>
	/// The most rockets any model carries, the full length of the ammunition bar.
	/// </summary>
	public static int MaxRocketCountOfAllHelicopter
	{
		get
		{
			return HelicopterModelTypeDataFactory.GetAllHelicopterModelTypes()
				.Max(type => HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(type).MaxRocketCount);
		}
	}

	public static List<HelicopterModelType> GetHelicoptersAvailableForSale()
	{
		return HelicopterModelTypeDataFactory.GetAllHelicopterModelTypes()
			.Select(type => HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(type))
			.Where(data => data.IsSold && !HasHelicopter(data.Type))
			.OrderBy(data => data.MinRank)
			.ThenBy(data => data.IsGold)
			.ThenBy(data => data.Cost)
			.Select(data => data.Type)
			.ToList();
	}

	public static bool HasHelicopter(HelicopterModelType helicopterModelType)
	{
		return Profile.Pilot.BoughtHelicopters.Any(helicopter => helicopter.HelicopterModelType == helicopterModelType);
	}

	/// <summary>
	/// Adds the model to the pilot's helicopters, every parameter at the given upgrade level.
	/// With isPaid the price (less the discount) is charged in the model's currency, and nothing
	/// happens when it is short; otherwise it is free (a prize, or paid in the store). The new
	/// helicopter becomes the selected one unless keepSelectedHelicopter. A model already owned is
	/// not added again.
	/// </summary>
	public static void BuyHelicopter(HelicopterModelType helicopterModelType, bool isPaid, bool keepSelectedHelicopter = false,
		HelicopterUpgradeLevel helicopterUpgradeLevel = HelicopterUpgradeLevel.WithoutUpgrade, int discountInPercentages = 0)
	{
		if (HasHelicopter(helicopterModelType))
		{
			return;
		}

		Pilot pilot = Profile.Pilot;
		HelicopterModelTypeDataBase data = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
		if (isPaid)
		{
			if (!MoneyHelper.IsEnoughMoneyToBuyHelicopter(helicopterModelType, discountInPercentages))
			{
				return;
			}

			int price = PriceManager.GetPriceWithDiscount(data.Cost, discountInPercentages);
			if (data.IsGold)
			{
				pilot.Gold -= price;
			}
			else
			{
				pilot.Money -= price;
			}

			NetworkManager.LogMoney(MoneyHistoryType.Income, "Helicopter_" + helicopterModelType, -price, data.IsGold, false, string.Format("Discount={0}%", discountInPercentages));
		}

		var helicopter = new PilotHelicopter(helicopterModelType);
		foreach (HelicopterUpgradeType type in Enum.GetValues(typeof(HelicopterUpgradeType)))
		{
			helicopter.SetUpgradeLevel(type, helicopterUpgradeLevel);
		}

		pilot.AddHelicopter(helicopter);
		if (!keepSelectedHelicopter || pilot.Helicopter == null)
		{
			pilot.SelectHelicopter(pilot.HelicoptersCount - 1);
		}
	}

	public static void SelectPrevHelicopter()
	{
		if (!IsHelicopterFirstInCollection)
		{
			Profile.Pilot.SelectHelicopter(Profile.Pilot.CurrentHelicopterIndex - 1);
		}
	}

	public static void SelectNextHelicopter()
	{
		if (!IsHelicopterLastInCollection)
		{
			Profile.Pilot.SelectHelicopter(Profile.Pilot.CurrentHelicopterIndex + 1);
		}
	}

	/// <summary>
	/// Sells the selected helicopter: the model's price plus what its upgrades cost, times
	/// MoneyHelper.MoneyBackPercentage, is paid back in the model's currency. The helicopter
	/// before it becomes the selected one.
	/// </summary>
	public static void SellHelicopter()
	{
		Pilot pilot = Profile.Pilot;
		PilotHelicopter helicopter = pilot.Helicopter;
		if (helicopter == null)
		{
			return;
		}

		HelicopterModelTypeDataBase data = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopter.HelicopterModelType);
		int refund = (int)((data.Cost + MoneyHelper.GetCostOfAllUpgradesForCurrentPilot()) * MoneyHelper.MoneyBackPercentage);
		if (data.IsGold)
		{
			pilot.Gold += refund;
		}
		else
		{
			pilot.Money += refund;
		}

		pilot.RemoveHelicopter(helicopter);
		NetworkManager.LogMoney(MoneyHistoryType.Income, "SellHelicopter_" + helicopter.HelicopterModelType, refund, data.IsGold);
	}
}
