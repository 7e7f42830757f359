/// <summary>
/// The options page of the single-player pause. The page itself is not in this code: it draws
/// nothing, and Escape (GameContent) resumes the game.
/// </summary>
public static class GuiMenuInGameSingleplayerOptions
{
	public static void OnGui()
	{
	}

	public static void Update()
	{
	}

	/// <summary>The page's pad and keyboard selection (none without the page).</summary>
	public static void SetSelectedIndexToDefault()
	{
	}
}
