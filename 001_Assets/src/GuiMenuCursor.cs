/// <summary>
/// Whether the menu cursor is shown: on while a menu or the in-game pause is up, off while
/// flying.
/// </summary>
public static class GuiMenuCursor
{
	public static bool ShowCursor { get; set; }
}
