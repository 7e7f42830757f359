using Assets.Scripts.Utils.Network;

namespace Irrelevant.Assets.Scripts.GuiMenu
{
	/// <summary>
	/// The OnGUI menus' shared toolkit: drawing of windows, buttons, icons and rows (Draw),
	/// switching between menu dialogs (Click), the hangar's helicopter model (Helicopter and
	/// RotateHelicopterTouch) and the click sound (Audio). The nested classes are in the
	/// GuiMenuCommon.*.cs files.
	/// </summary>
	public static partial class GuiMenuCommon
	{
		internal const string ScrollBarTexture = "GUI/Textures/Menu3/MenuUpgradeLineBack";
		internal const string ScrollThumbTexture = "GUI/Textures/Menu3/MenuUpgradeLineFore";

		/// <summary>
		/// Creates a player server from the options chosen on the NewServer screen and joins it.
		/// </summary>
		public static void CreateNewServer()
		{
			PhotonNetworkManager.CreateGame(ServerType.Personal, Options.NewServerName, Options.SelectedLevel, Options.GameTime, Options.GameCost, Options.MaxPlayersWithoutServerCurrent);
		}
	}
}
