using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.GuiMenu.Tools;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.Price;
using Assets.Scripts.World.Players.PilotData.VipStatus;
using Enums;
using UnityEngine;

namespace Assets.Scripts.World.Players.PilotData.UpgradeBonus
{
	/// <summary>
	/// The boosts the pilot has: each runs until a time kept in PlayerPrefs (key
	/// "UpgradeBonus&lt;Boost&gt;Until", UTC ticks) and may be bought again by itself when it runs out
	/// (key "UpgradeBonus&lt;Boost&gt;AutoBuy", 1 or 0).
	/// </summary>
	public static class UpgradeBonusHelper
	{
		private const string PrefsPrefix = "UpgradeBonus";
		private const string UntilSuffix = "Until";
		private const string AutoBuySuffix = "AutoBuy";
		private const string IconFolder = "GUI/Textures/Boosts/";
		private const int HoursInDay = 24;

		private static Dictionary<UpgradeBonus, DateTime> installedUntil;
		private static Dictionary<UpgradeBonus, bool> autoBuy;

		/// <summary>
		/// Whether the boost is running now.
		/// </summary>
		public static bool IsUpgradeBonusInstalled(UpgradeBonus upgradeBonus)
		{
			return GetInstalledUntil(upgradeBonus) > DateTime.UtcNow;
		}

		/// <summary>
		/// Gives the boost for the hours: a running boost is extended, a stopped one starts now.
		/// </summary>
		public static void GetUpgradeBonus(UpgradeBonus upgradeBonus, int hours)
		{
			DateTime now = DateTime.UtcNow;
			DateTime until = GetInstalledUntil(upgradeBonus);
			if (until < now)
			{
				until = now;
			}

			SetInstalledUntil(upgradeBonus, until.AddHours(hours));
		}

		/// <summary>
		/// The gold price of one day of the boost, less the discount.
		/// </summary>
		public static int GetPriceInGoldForUpgradeBonusForOneDay(UpgradeBonus upgradeBonus, int discountInPercentages)
		{
			int price;
			switch (upgradeBonus)
			{
				case UpgradeBonus.Xp:
				case UpgradeBonus.Silver:
				case UpgradeBonus.Shield:
					price = 5;
					break;
				default:
					price = 3;
					break;
			}

			return PriceManager.GetPriceWithDiscount(price, discountInPercentages);
		}

		/// <summary>
		/// Buys one day of the boost for gold. autoBuy (the check box of the buying question) makes the
		/// boost buy itself again whenever it runs out (CheckAllBoostsWithAutoBuyForExpire). Without
		/// enough gold nothing is bought and the shortfall is shown.
		/// </summary>
		public static void BuyUpgradeBonusForOneDay(UpgradeBonus upgradeBonus, bool autoBuy, int discountInPercentages)
		{
			if (BuyForOneDay(upgradeBonus, discountInPercentages))
			{
				SetAutoBuy(upgradeBonus, autoBuy);
			}
			else
			{
				Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(true, GetPriceInGoldForUpgradeBonusForOneDay(upgradeBonus, discountInPercentages));
			}
		}

		/// <summary>
		/// Asks whether to buy the boost, with a check box for buying it again when it runs out. OK hands
		/// the OK arguments with the check box's value appended to onOk.
		/// </summary>
		public static void ShowBuyUpgradeBonusMessage(UpgradeBonus upgradeBonus, int priceInGold, Delegates.DelegateWithManyParameters onOk, object[] parametersOk, Delegates.DelegateWithManyParameters onCancel, object[] parametersCancel, string message)
		{
			string title = string.Format("{0} {1}", LocalizationManager.ToLocalizedString(LocalizationKey.Boost), GetNameForUpgradeBonus(upgradeBonus)).ToUpper();
			AlertHelper.AddAlert(title, message, true, onOk, parametersOk, onCancel, parametersCancel, showCheckBox: true, checkBoxLabelParam: LocalizationManager.ToLocalizedString(LocalizationKey.BuyBoostAgainWhenItRunsOut));
		}

		/// <summary>
		/// Buys another day of every boost that has run out and is set to be bought again, while the
		/// gold lasts; a boost the pilot cannot pay for stops being bought again.
		/// </summary>
		public static void CheckAllBoostsWithAutoBuyForExpire()
		{
			LoadState();
			DateTime now = DateTime.UtcNow;
			foreach (UpgradeBonus upgradeBonus in Enum.GetValues(typeof(UpgradeBonus)))
			{
				if (autoBuy[upgradeBonus] && installedUntil[upgradeBonus] <= now)
				{
					if (!BuyForOneDay(upgradeBonus, VipStatusHelper.BoostDiscountInPercentages))
					{
						SetAutoBuy(upgradeBonus, false);
					}
				}
			}
		}

		public static string GetNameForUpgradeBonus(this UpgradeBonus upgradeBonus)
		{
			var key = (LocalizationKey)Enum.Parse(typeof(LocalizationKey), PrefsPrefix + upgradeBonus);
			return LocalizationManager.ToLocalizedString(key);
		}

		/// <summary>
		/// The boost's picture, Resources/GUI/Textures/Boosts/&lt;Boost&gt;.
		/// </summary>
		public static Texture GetIconForUpgradeBonus(UpgradeBonus upgradeBonus)
		{
			return CommonGameObject.Instance.MenuAndGameTextures[IconFolder + upgradeBonus];
		}

		private static bool BuyForOneDay(UpgradeBonus upgradeBonus, int discountInPercentages)
		{
			int price = GetPriceInGoldForUpgradeBonusForOneDay(upgradeBonus, discountInPercentages);
			if (Profile.Pilot.Gold < price)
			{
				return false;
			}

			Profile.Pilot.Gold -= price;
			GetUpgradeBonus(upgradeBonus, HoursInDay);
			NetworkManager.LogMoney(MoneyHistoryType.BoostPurchase, string.Format("{0}Boost_1day", upgradeBonus), -price, true, false, string.Format("Discount={0}%", discountInPercentages));
			return true;
		}

		private static void LoadState()
		{
			if (installedUntil != null)
			{
				return;
			}

			installedUntil = new Dictionary<UpgradeBonus, DateTime>();
			autoBuy = new Dictionary<UpgradeBonus, bool>();
			foreach (UpgradeBonus upgradeBonus in Enum.GetValues(typeof(UpgradeBonus)))
			{
				long ticks;
				string stored = PlayerPrefs.GetString(PrefsPrefix + upgradeBonus + UntilSuffix, string.Empty);
				installedUntil[upgradeBonus] = long.TryParse(stored, NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks) && ticks > 0 && ticks <= DateTime.MaxValue.Ticks
					? new DateTime(ticks, DateTimeKind.Utc)
					: DateTime.MinValue;
				autoBuy[upgradeBonus] = PlayerPrefs.GetInt(PrefsPrefix + upgradeBonus + AutoBuySuffix, 0) != 0;
			}
		}

		private static DateTime GetInstalledUntil(UpgradeBonus upgradeBonus)
		{
			LoadState();
			return installedUntil[upgradeBonus];
		}

		private static void SetInstalledUntil(UpgradeBonus upgradeBonus, DateTime until)
		{
			LoadState();
			installedUntil[upgradeBonus] = until;
			PlayerPrefs.SetString(PrefsPrefix + upgradeBonus + UntilSuffix, until.Ticks.ToString(CultureInfo.InvariantCulture));
		}

		private static void SetAutoBuy(UpgradeBonus upgradeBonus, bool value)
		{
			LoadState();
			autoBuy[upgradeBonus] = value;
			PlayerPrefs.SetInt(PrefsPrefix + upgradeBonus + AutoBuySuffix, value ? 1 : 0);
		}
	}
}
