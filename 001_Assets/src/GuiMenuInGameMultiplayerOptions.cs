using Assets.Scripts.Localization;
using static Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;

/// <summary>
/// The options page of the multiplayer pause. The options themselves are not in this code: the
/// page shows the pause's icon row, which the chat page shares.
/// </summary>
public static class GuiMenuInGameMultiplayerOptions
{
	private static int selectedIndex;

	public static void OnGui()
	{
		DrawIcons(selectedIndex);
	}

	public static void Update()
	{
	}

	/// <summary>The options icon is highlighted when the page opens.</summary>
	public static void SetSelectedIndexToDefault()
	{
		selectedIndex = IsChatHidden ? 1 : 2;
	}

	/// <summary>
	/// The pause's icons as the statistics page draws them: Resume, Chat (not in free flight or
	/// with the chat hidden), Options, Statistics and Main menu.
	/// </summary>
	internal static void DrawIcons(int selected)
	{
		var index = 0;
		var count = IsChatHidden ? 4 : 5;
		Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconResume"], LocalizationManager.ToLocalizedString(LocalizationKey.Resume).ToUpper(), GuiMenuInGamePause.OnMultiplayerResumeClick, index, count, index == selected);
		index++;
		if (!IsChatHidden)
		{
			Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconChat"], LocalizationManager.ToLocalizedString(LocalizationKey.Chat).ToUpper(), GuiMenuInGamePause.OnMultiplayerChatClick, index, count, index == selected);
			index++;
		}
		Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconOptions"], LocalizationManager.ToLocalizedString(LocalizationKey.Options).ToUpper(), GuiMenuInGamePause.OnMultiplayerOptionsClick, index, count, index == selected);
		index++;
		Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconStatistics"], LocalizationManager.ToLocalizedString(LocalizationKey.Statistics).ToUpper(), GuiMenuInGamePause.OnMultiplayerStatisticsClick, index, count, index == selected);
		index++;
		Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"], LocalizationManager.ToLocalizedString(LocalizationKey.MainMenu).ToUpper(), OnMainMenuClick, index, count, index == selected);
	}

	private static bool IsChatHidden
	{
		get { return PlayerFactory.IsTrainingFreeFlyMission || Profile.ProfileData.HideChat; }
	}

	private static void OnMainMenuClick()
	{
		GuiMenuLoadingLevel.NeedToDrawTournamentBack = NetworkManager.CurrentTournamentGame != null;
		GuiMenuInGamePause.OnMultiplayerMainMenuClick();
	}
}
