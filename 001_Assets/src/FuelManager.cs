using Enums;

/// <summary>
/// The fuel barrel: the pilot's flight time in seconds, shown in the main menu; a click on the
/// barrel fills it up for gold.
/// </summary>
public static class FuelManager
{
	/// <summary>
	/// A full barrel: one hour of flight.
	/// </summary>
	public const int MaxFuelLevel = 3600;

	private const int RefillPriceInGold = 5;

	/// <summary>
	/// Fills the barrel for RefillPriceInGold gold; a full barrel is left alone, and without enough
	/// gold the shortage is shown.
	/// </summary>
	public static void OnFuelBarrelClick()
	{
		Pilot pilot = Profile.Pilot;
		if (pilot.FuelLevelInBarrel >= MaxFuelLevel)
		{
			return;
		}

		if (pilot.Gold < RefillPriceInGold)
		{
			Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(true, RefillPriceInGold);
			return;
		}

		pilot.Gold -= RefillPriceInGold;
		pilot.FuelLevelInBarrel = MaxFuelLevel;
		NetworkManager.LogMoney(MoneyHistoryType.Income, "Fuel", -RefillPriceInGold, true);
	}
}
