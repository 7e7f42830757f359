/// <summary>
/// The purchase dialog's state that the other screens set: which tab opens, and the requests to
/// open the VIP market or the daily bonus. The bank tab's screen is not in this code; the other
/// bonuses tab shows the daily bonus calendar (GuiMenuDailyBonus, see GuiMenuManager).
/// </summary>
public static class GuiMenuPurchase
{
	public enum Tab
	{
		Bank,
		OtherBonuses
	}

	public static Tab CurrentTab { get; set; }

	/// <summary>Asks the main menu to open the VIP market on its next frame.</summary>
	public static bool NeedOpenVipMarket { get; set; }

	/// <summary>A new day's bonus is waiting to be taken.</summary>
	public static bool NeedOpenDailyBonus { get; set; }
}
