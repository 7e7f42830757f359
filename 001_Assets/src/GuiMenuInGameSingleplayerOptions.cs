using Assets.Scripts.Localization;
using static Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;

/// <summary>
/// The single-player pause (a mission paused by Escape or the pause button): the icons Resume,
/// Restart and Main menu; a replay's, Resume, Tournaments and Main menu. Escape (GameContent)
/// resumes the game too.
/// </summary>
public static class GuiMenuInGameSingleplayerOptions
{
	public static void OnGui()
	{
		if (PlayerFactory.MissionDescription is MissionDescriptionVideo)
		{
			GuiMenuInGamePause.DrawButtonsForVideoPause();
			return;
		}
		Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconResume"], LocalizationManager.ToLocalizedString(LocalizationKey.Resume).ToUpper(), GuiMenuInGamePause.OnSingleplayerResumeClick, 0, 3);
		Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconOptions"], LocalizationManager.ToLocalizedString(LocalizationKey.Restart).ToUpper(), GuiMenuInGamePause.OnSingleplayerRestartClick, 1, 3);
		Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"], LocalizationManager.ToLocalizedString(LocalizationKey.MainMenu).ToUpper(), GuiMenuInGamePause.OnSingleplayerMainMenuClick, 2, 3);
	}

	public static void Update()
	{
	}

	/// <summary>The page's pad and keyboard selection (none: the page takes the mouse).</summary>
	public static void SetSelectedIndexToDefault()
	{
	}
}
