/*
 * Draws the multiplayer pause screen, which shows the player rating table in a scrollable slider
 * above a row of menu icons, and sends joystick presses to the same actions as the icons. One
 * static selectedIndex is shared by three methods: OnGui draws and clamps it, Update lets the
 * joystick move it, and PressedButtonByIndex acts on it. The icon row has five entries when chat
 * is shown and four when chat is hidden, either for free-fly training or by the profile. Every
 * switch that works by index must therefore follow the same order as DrawIcons.
 */
using System;
using Assets.Scripts.Localization;
using UnityEngine;
using Irrelevant.Assets.Scripts.GuiMenu;
using static Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;

public static partial class GuiMenuInGameMultiplayerStatistics
{
    /// <summary>
    /// One slider instance keeps its scroll state across frames; Update advances it, and
    /// DrawListOfPlayers opens and closes it around the table.
    /// </summary>
    private static readonly GuiMenuSlider Slider = new GuiMenuSlider();
    /// <summary>
    /// Starts on the Statistics icon: index 3 in the five-icon row (Resume, Chat, Options,
    /// Statistics, Main Menu) or index 2 in the four-icon row without Chat. The condition is read
    /// once when the class initializes, and SetSelectedIndexToDefault recomputes it later.
    /// </summary>
    private static int selectedIndex = 
        !PlayerFactory.IsTrainingFreeFlyMission && !Profile.ProfileData.HideChat 
        ? 3 
        : 2;

    public static void OnGui()
    {
        DrawListOfPlayers();
        // Passes the field by reference so that a clamp made inside DrawIcons carries over to
        // later frames.
        DrawIcons(ref selectedIndex);
    }

    public static void Update()
    {
        Slider.Update();
        if (!GuiMenuLoadingLevel.IsShowing && JoystickGameController.IsHasKnowPads)
        {
            GuiMenuJoystick.Update();

            // The joystick helper receives the selection by reference and PressedButtonByIndex as
            // the action for the current index.
            GuiMenuJoystick.JoystickGameControllerPressed(ref selectedIndex, PressedButtonByIndex);
        }
    }

    private static void PressedButtonByIndex()
    {
        var isHideChat = PlayerFactory.IsTrainingFreeFlyMission || Profile.ProfileData.HideChat;

        // Each case must match the position DrawIcons gives its icon. With chat hidden, index 1 is
        // Options, 2 is Statistics, 3 is Main Menu, and 4 does nothing.
        switch (selectedIndex)
        {
            case 0:
                GuiMenuInGamePause.OnMultiplayerResumeClick();
                break;
            case 1:
                if (isHideChat)
                {
                    GuiMenuInGamePause.OnMultiplayerOptionsClick();
                }
                else
                {
                    GuiMenuInGamePause.OnMultiplayerChatClick();
                }

                break;
            case 2:
                if (isHideChat)
                {
                    GuiMenuInGamePause.OnMultiplayerStatisticsClick();
                }
                else
                {
                    GuiMenuInGamePause.OnMultiplayerOptionsClick();
                }

                break;
            case 3:
                if (isHideChat)
                {
                    OnMainMenuClick();
                }
                else
                {
                    GuiMenuInGamePause.OnMultiplayerStatisticsClick();
                }

                break;
            case 4:
                if (!isHideChat)
                {
                    OnMainMenuClick();
                }

                break;
        }
    }

    public static void SetSelectedIndexToDefault()
    {
        if (!PlayerFactory.IsTrainingFreeFlyMission && !Profile.ProfileData.HideChat)
        {
            selectedIndex = 3;
        }
        else
        {
            selectedIndex = 2;
        }
    }

    internal static void DrawIcons(ref int selectedIndex)
    {
        var index = 0;
        var count = PlayerFactory.IsTrainingFreeFlyMission || Profile.ProfileData.HideChat ? 4 : 5;
        // A selection past the last icon is pulled back only when a gamepad is known. With chat
        // hidden, count is 4, so index 4 becomes 3.
        if (selectedIndex > count - 1 && JoystickGameController.IsHasKnowPads)
        {
            selectedIndex = count - 1;
        }

        Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconResume"], LocalizationManager.ToLocalizedString(LocalizationKey.Resume).ToUpper(), GuiMenuInGamePause.OnMultiplayerResumeClick, index, count, index == selectedIndex);
        index++;
        if (!PlayerFactory.IsTrainingFreeFlyMission && !Profile.ProfileData.HideChat)
        {
            Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconChat"], LocalizationManager.ToLocalizedString(LocalizationKey.Chat).ToUpper(), GuiMenuInGamePause.OnMultiplayerChatClick, index, count, index == selectedIndex);
            index++;
        }

        Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconOptions"], LocalizationManager.ToLocalizedString(LocalizationKey.Options).ToUpper(), GuiMenuInGamePause.OnMultiplayerOptionsClick, index, count, index == selectedIndex);
        index++;
        Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconStatistics"], LocalizationManager.ToLocalizedString(LocalizationKey.Statistics).ToUpper(), GuiMenuInGamePause.OnMultiplayerStatisticsClick, index, count, index == selectedIndex);
        index++;
        Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"], LocalizationManager.ToLocalizedString(LocalizationKey.MainMenu).ToUpper(), OnMainMenuClick, index, count, index == selectedIndex);
    }

    private static void OnMainMenuClick()
    {
        // Sets the loading screen's NeedToDrawTournamentBack flag from whether a tournament game
        // is current, before leaving for the menu.
        GuiMenuLoadingLevel.NeedToDrawTournamentBack = NetworkManager.CurrentTournamentGame != null;
        GuiMenuInGamePause.OnMultiplayerMainMenuClick();
    }

    private static void DrawListOfPlayers()
    {
        // Until both a rating object and its table exist, nothing is drawn, not even the scroll
        // bar.
        if (GameContent.Instance.PlayersRating == null)
        {
            return;
        }

        Team winTeam;
        var table = GameContent.Instance.PlayersRating.GetRatingTable(out winTeam);

        if (table == null)
        {
            return;
        }

        var isIncreaseTextSize = NetworkManager.CurrentTournamentGame != null;
        // Tournament games widen the table by 60 and shift it left by 30, which keeps its centre
        // in place: the width becomes 790 instead of 730.
        var increaseSize = isIncreaseTextSize ? 60 : 0;
        // Content height grows with the row count while the visible height stays fixed at six
        // rows. Both subtract 9, so with six or fewer players the content fits without scrolling.
        var contentHeight = Consts.StatisticsItemSmallHeight * table.Count - 9;
        var width = 730 + increaseSize;
        var left = Consts.MainWindowSmallLeft - increaseSize / 2;
        var height = Consts.StatisticsItemSmallHeight * 6 - 9;
        Slider.BeginSlider(left, 71, width, height,
                           Consts.MainWindowSmallLeftNotScaleFrom, Consts.MainWindowSmallTopNotScaleFrom, 0, 0, width,
                           contentHeight);

        // Rows are drawn between BeginSlider and EndSlider so that they fall inside the slider's
        // area.
        DrawListOnSlider(table);
        Slider.EndSlider();

        // The scroll bar sits at the table's right edge, left + width, with the same top and
        // height as the slider.
        Slider.DrawVerticalScrollBar(left + width, 71, height, Consts.MainWindowSmallLeftNotScaleFrom, Consts.MainWindowSmallTopNotScaleFrom);
    }
}
