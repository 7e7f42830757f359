/// <summary>
/// The options page of the multiplayer pause. The options themselves are not in this code: the
/// page shows the pause's icon row, drawn by the statistics page.
/// </summary>
public static class GuiMenuInGameMultiplayerOptions
{
	private static int selectedIndex;

	public static void OnGui()
	{
		GuiMenuInGameMultiplayerStatistics.DrawIcons(ref selectedIndex);
	}

	public static void Update()
	{
	}

	/// <summary>The options icon is highlighted when the page opens.</summary>
	public static void SetSelectedIndexToDefault()
	{
		selectedIndex = IsChatHidden ? 1 : 2;
	}

	private static bool IsChatHidden
	{
		get { return PlayerFactory.IsTrainingFreeFlyMission || Profile.ProfileData.HideChat; }
	}
}
