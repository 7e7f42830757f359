/// <summary>
/// The menu dialogs (screens) the player moves between, and Game while a level is played.
/// DialogsHelper.CurrentDialog holds the one shown; GuiMenuManager runs its screen.
/// </summary>
public enum GameDialog
{
	MainMenu,
	Helicopter,
	Armory,
	Shop,
	UpgradeBonus,
	Profile,
	Settings,
	Info,
	GameCenter,
	TopScores,
	Purchase,
	ChooseMission,
	Multiplayer,
	NewServer,
	Game
}
