using Assets.Scripts.World.Players.PilotData.UpgradeBonus;

/// <summary>
/// The boosts screen's selected boost, which the hangar sets before opening it. The screen
/// itself is not in this code.
/// </summary>
public static class GuiMenuUpgradeBonus
{
	public static UpgradeBonus CurrentUpgradeBonus { get; set; }
}
