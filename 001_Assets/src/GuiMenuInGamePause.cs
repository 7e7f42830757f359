/*
 * Routes the in-game pause menu to one of several sub-screens chosen by a static dialog value. It
 * draws the shared background lines first, then forwards OnGui and Update to the active screen.
 * Click handlers either switch screens (set dialog, call Initialize, then reset the new screen's
 * selection) or leave the level after writing the profile out. Initialize first makes dialog fit
 * the loaded mode through CheckDialog, which can override what a handler just set, and then wakes
 * the chat or round-result screen. Any dialog value not listed in a switch throws
 * ArgumentException.
 */
using System;
using Assets.Scripts.Localization;
using static Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;

public static class GuiMenuInGamePause
{
    /// <summary>
    /// Starts on the multiplayer statistics screen; CheckDialog replaces it with single-player
    /// options when a training that is not free-fly is loaded.
    /// </summary>
    private static GuiMenuInGamePauseDialog dialog = GuiMenuInGamePauseDialog.MultiplayerPauseStatistics;

    public static GuiMenuInGamePauseDialog Dialog
    {
        get
        {
            return dialog;
        }
        // Setting the property does not run Initialize, so CheckDialog and any Awake are skipped
        // until Initialize is called.
        set
        {
            dialog = value;
        }
    }

    public static void Initialize()
    {
        // Correcting the mode first makes the Awake below belong to the screen that will actually
        // be drawn.
        CheckDialog();
        switch (dialog)
        {
            case GuiMenuInGamePauseDialog.SingleplayerOptions:
                break;
            case GuiMenuInGamePauseDialog.SingleplayerComplete:
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseStatistics:
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseOptions:
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseChat:
                // The chat Awake runs every time chat is entered through Initialize, not only
                // once.
                GuiMenuInGameMultiplayerChat.Awake();
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseRoundResult:
                GuiMenuInGameMultiplayerRoundResult.Awake();
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound:
                break;

            default:
                throw new ArgumentException(dialog + " not implemented");
        }
    }

    public static void OnGui()
    {
        // The border, navigation line and zebra are drawn before the active screen, so the screen
        // is drawn over them.
        Draw.DrawBorderLine();
        Draw.DrawNavigationLine();
        Draw.DrawZebra();
        switch (dialog)
        {
            case GuiMenuInGamePauseDialog.SingleplayerOptions:
                GuiMenuInGameSingleplayerOptions.OnGui();
                break;
            case GuiMenuInGamePauseDialog.SingleplayerComplete:
                GuiMenuInGameSingleplayerComplete.OnGui();
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseStatistics:
                GuiMenuInGameMultiplayerStatistics.OnGui();
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseOptions:
                GuiMenuInGameMultiplayerOptions.OnGui();
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseChat:
                GuiMenuInGameMultiplayerChat.OnGui();
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseRoundResult:
                GuiMenuInGameMultiplayerRoundResult.OnGui();
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound:
                GuiMenuInGameMultiplayerWaitForRound.OnGui();
                break;

            default:
                throw new ArgumentException(dialog + " not implemented");
        }
    }

    public static void DrawButtonsForVideoPause()
    {
        var index = 0;
        // Three icons in fixed order, Resume, Tournaments and Main Menu, drawn without a selection
        // argument.
        var count = 3;
        Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconResume"], LocalizationManager.ToLocalizedString(LocalizationKey.Resume).ToUpper(), OnSingleplayerResumeClick, index, count);
        index++;
        Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTournamentIcon"], LocalizationManager.ToLocalizedString(LocalizationKey.Tournaments).ToUpper(), OnSingleplayerReturnToTournamentsClick, index, count);
        index++;
        Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"], LocalizationManager.ToLocalizedString(LocalizationKey.MainMenu).ToUpper(), OnSingleplayerMainMenuClick, index, count);
    }

    public static void OnMultiplayerChatClick()
    {
        dialog = GuiMenuInGamePauseDialog.MultiplayerPauseChat;
        // Dialog is set before Initialize so the chat Awake runs; resetting the chat selection
        // comes last.
        Initialize();
        GuiMenuInGameMultiplayerChat.SetSelectedIndexToDefault();
    }

    public static void OnMultiplayerMainMenuClick()
    {
        // The profile is written to PlayerPrefs at once and on-demand-only sync is turned off
        // before the scene changes; the other leave handlers repeat these two steps.
        Profile.SynchronizeWithPlayerPrefsImmediately();
        Profile.SynchronizeWithPlayerPrefsOnDemandOnly = false;
        PlayerFactory.GoToMenu();
    }

    public static void OnMultiplayerOptionsClick()
    {
        dialog = GuiMenuInGamePauseDialog.MultiplayerPauseOptions;
        Initialize();
        GuiMenuInGameMultiplayerOptions.SetSelectedIndexToDefault();
    }

    public static void OnMultiplayerResumeClick()
    {
        IphoneKeyboardHelper.HideKeyboard();
        // Unlike the single-player resume, this also hides the on-screen keyboard before closing
        // the pause dialog.
        GameContent.Instance.HidePausedDialog();
    }

    public static void OnMultiplayerStatisticsClick()
    {
        dialog = GuiMenuInGamePauseDialog.MultiplayerPauseStatistics;
        Initialize();
        GuiMenuInGameMultiplayerStatistics.SetSelectedIndexToDefault();
    }

    public static void OnSingleplayerReturnToTournamentsClick()
    {
        Profile.SynchronizeWithPlayerPrefsImmediately();
        Profile.SynchronizeWithPlayerPrefsOnDemandOnly = false;
        // The flag is set before GoToMenu so that it is already set when the menu starts.
        CommonGameObject.Instance.NeedToShowTournamentMenuOnAwake = true;
        PlayerFactory.GoToMenu();
    }

    public static void OnSingleplayerMainMenuClick()
    {
        Profile.SynchronizeWithPlayerPrefsImmediately();
        Profile.SynchronizeWithPlayerPrefsOnDemandOnly = false;
        PlayerFactory.GoToMenu();
    }

    public static void OnSingleplayerMissionsClick()
    {
        Profile.SynchronizeWithPlayerPrefsImmediately();
        Profile.SynchronizeWithPlayerPrefsOnDemandOnly = false;
        PlayerFactory.GoToChooseMission();
    }

    public static void OnSingleplayerOptionsClick()
    {
        dialog = GuiMenuInGamePauseDialog.SingleplayerOptions;
        Initialize();
        GuiMenuInGameSingleplayerOptions.SetSelectedIndexToDefault();
    }

    public static void OnSingleplayerPlayNextClick()
    {
        // Loads the mission after the current one. Unlike the leave handlers, it does not sync the
        // profile first.
        PlayerFactory.LoadTraining(MissionManager.Instance.GetNextMission(PlayerFactory.MissionDescription));
    }

    public static void OnSingleplayerRestartClick()
    {
        PlayerFactory.LoadTraining(PlayerFactory.MissionDescription);
    }

    public static void OnSingleplayerResumeClick()
    {
        GameContent.Instance.HidePausedDialog();
    }

    public static void Update()
    {
        // Only the active screen is updated, so the wait-for-round countdown, for example,
        // advances only while that screen is shown.
        switch (dialog)
        {
            case GuiMenuInGamePauseDialog.SingleplayerOptions:
                GuiMenuInGameSingleplayerOptions.Update();
                break;
            case GuiMenuInGamePauseDialog.SingleplayerComplete:
                GuiMenuInGameSingleplayerComplete.Update();
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseStatistics:
                GuiMenuInGameMultiplayerStatistics.Update();
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseOptions:
                GuiMenuInGameMultiplayerOptions.Update();
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseChat:
                GuiMenuInGameMultiplayerChat.Update();
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseRoundResult:
                GuiMenuInGameMultiplayerRoundResult.Update();
                break;
            case GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound:
                GuiMenuInGameMultiplayerWaitForRound.Update();
                break;

            default:
                throw new ArgumentException(dialog + " not implemented");
        }
    }

    private static void CheckDialog()
    {
        // Only a loaded training that is not free-fly counts as single-player; free-fly and
        // multiplayer use the multiplayer screens. For example, in free-fly with dialog
        // SingleplayerComplete, dialog becomes MultiplayerPauseStatistics.
        if (PlayerFactory.IsTrainingLoaded && !PlayerFactory.IsTrainingFreeFlyMission)
        {
            if (!IsDialogForSinglePlayer())
            {
                dialog = GuiMenuInGamePauseDialog.SingleplayerOptions;
            }
        }
        else if (IsDialogForSinglePlayer())
        {
            dialog = GuiMenuInGamePauseDialog.MultiplayerPauseStatistics;
        }
    }

    private static bool IsDialogForSinglePlayer()
    {
        // Only these two values count as single-player screens. Any other single-player screen not
        // listed here would be replaced by CheckDialog.
        return
            dialog == GuiMenuInGamePauseDialog.SingleplayerOptions
            || dialog == GuiMenuInGamePauseDialog.SingleplayerComplete;
    }
}
