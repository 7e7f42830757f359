using Assets.Scripts.Localization;

namespace Irrelevant.Assets.Scripts.GuiMenu
{
	/// <summary>
	/// The repair of the pilot's helicopter from the menus. While the confirmation is up,
	/// isAlertRepairShowed lets the screens preview the repaired wear and parameters.
	/// </summary>
	public static class GuiMenuHelper
	{
		public static bool isAlertRepairShowed;

		/// <summary>
		/// Asks to repair the current helicopter for its repair cost in silver, or says how much
		/// silver is missing.
		/// </summary>
		public static void OnRepairClick(object[] parameters)
		{
			if (Profile.NoPilots || Profile.Pilot.NoHelicopters || !Profile.Pilot.Helicopter.NeedToRepair)
			{
				return;
			}

			int cost = MoneyHelper.GetCostOfRepair();
			if (cost > Profile.Pilot.Money)
			{
				GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(false, cost);
				return;
			}

			isAlertRepairShowed = true;
			string message = string.Format("{0} {1}?", LocalizationManager.ToLocalizedString(LocalizationKey.Repair),
										   MoneyHelper.GetFormattedMoneyString(cost, true));
			AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.AreYouSure), message, true,
								 OnRepairConfirmed, null, OnRepairRefused, null);
		}

		private static void OnRepairConfirmed(object[] parameters)
		{
			isAlertRepairShowed = false;
			Profile.Pilot.Helicopter.Repair();
		}

		private static void OnRepairRefused(object[] parameters)
		{
			isAlertRepairShowed = false;
		}
	}
}
