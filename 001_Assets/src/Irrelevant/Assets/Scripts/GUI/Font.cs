namespace Irrelevant.Assets.Scripts.GUI
{
	/// <summary>
	/// The fonts of the in-game HUD, as Resources paths (GuiElementInitParameters.FontPath). Not
	/// UnityEngine.Font: code in this namespace that means the engine's font writes UnityEngine.Font.
	/// </summary>
	public static class Font
	{
		public const string Gost24 = global::Assets.Scripts.Utils.GameFont.Gost24;
	}
}
