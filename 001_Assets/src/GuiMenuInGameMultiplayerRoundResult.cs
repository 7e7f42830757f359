/*
 * Shows the end-of-round screen for a multiplayer or tournament match: the ranked list of players,
 * the action buttons, and first any pending bank, new-rank or reward pop-ups. Initialize must run
 * first; it stores the round results, resets the screen's static state, finds which result belongs
 * to the local pilot and asks for the Game Center ids of the other players. After that, OnGui runs
 * once per GUI pass and draws one pop-up or the full results view, and Update advances the shared
 * slider. The button handlers and the joystick index dispatcher share selectedIndex and the button
 * layout worked out in DrawIcons. In tournament rounds, drawing the local pilot's row also works
 * out the place, plays the win sound once and pays out the gold prize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.GUI;
using Assets.Scripts.GuiMenu;
using Assets.Scripts.WebApi;
using Assets.Scripts.World;
using Assets.Scripts.World.Players.PilotData.UpgradeBonus;
using Assets.Scripts.World.Players.Rewards;
using Plugins.GameCenter;
using UnityEngine;

using Assets.Scripts.Localization;
using Assets.Scripts.Utils.Network;
using UnityUtils;
using Irrelevant.Assets.Scripts;
using Assets.Scripts.World.Players.PilotData.VipStatus;

using Irrelevant.Assets.Scripts.GuiMenu;
using Assets.Resources.Objects.Helicopters.Scripts;
using GameCenterUtils.Models;
using TournamentUtils.Models;

public static class GuiMenuInGameMultiplayerRoundResult
{
    /// <summary>
    /// Both flags are set in Initialize. OnGui shows the matching pop-up while a flag is true, and
    /// its hide callback clears it.
    /// </summary>
    private static bool needToShowRewards;
    private static bool needToShowNewRank;

    public static bool needToShowGetBank;

    /// <summary>
    /// The tournament fields from here down are filled when the local pilot's row is drawn in
    /// DrawResultListOnSliderForTournament. GetTournamentLabel and GetTextureForPlace read them
    /// later in the same pass.
    /// </summary>
    private static bool needToDrawTournamentCapOnMe;
    private static int tournamentMyPlace;
    private static int tournamentLevel;
    private static bool? tournamentSuccess;
    private static bool tournamentAwardMoney;
    private static bool tournamentIsQualifying;
    private static bool tournamentNeedToGiveReward;

    /// <summary>
    /// Keeps the win or lose sound to one play per screen, even though the row drawing that
    /// triggers it runs on every GUI pass. Initialize clears it.
    /// </summary>
    private static bool didAudioPlay;

    /// <summary>
    /// Keeps the entry cost after the prize is paid and Profile.Pilot.LastTournamentCost is reset
    /// to zero, so later passes can still show the amounts.
    /// </summary>
    private static int lastTournamentCost;

    /// <summary>
    /// Set only for a tournament test drive with a required model. It replaces every row's
    /// helicopter model in the tournament list.
    /// </summary>
    private static HelicopterModelType? testDriveHelicopterModelType;

    /// <summary>
    /// One slider serves the scrolling results list. OnGui begins and ends it, and Update advances
    /// it.
    /// </summary>
    static readonly GuiMenuSlider slider = new GuiMenuSlider();

    /// <summary>
    /// Holds the local pilot's UserOrderNamber, found in Initialize. It stays -1 when no helicopter
    /// in the results is the local one, so no row is drawn as the player's.
    /// </summary>
    private static int mineUserId = -1;
    public static bool IsUserCustomServer { get; private set; }
    public static bool IsTournament { get; private set; }
    public static int TournamentRoundLevel { get; private set; }
    public static List<TournamentGameResult> TournamentCurrentGameResults { get; private set; }
    public static List<TournamentPlayer> TournamentCurrentGamePlayers { get; private set; }
    private static List<RewardBase> rewards = new List<RewardBase>();

    /// <summary>
    /// Maps each result key to that player's round result. Keys are passed to
    /// PlayerFactory.GetHelicopter and compared with mineUserId and tournament UserIds.
    /// </summary>
    private static Dictionary<int, Irrelevant.Assets.Scripts.World.Players.RoundResult> roundResults = new Dictionary<int, Irrelevant.Assets.Scripts.World.Players.RoundResult>();

    /// <summary>
    /// Index of the button the joystick has selected. DrawIcons clamps it and highlights the
    /// matching icon, and PressedButtonByIndex acts on it.
    /// </summary>
    private static int selectedIndex;

    /// <summary>
    /// Chosen once per screen in Initialize and passed to the new-rank pop-up.
    /// </summary>
    private static int helicopterDiscount;

    public static void Awake()
    {
    }

    /// <summary>
    /// Sets up the screen for a finished round. A null tournamentGame means an ordinary multiplayer
    /// round and clears the tournament lists. This must be called before OnGui, because OnGui and
    /// the draw methods rely on roundResults and the flags set here.
    /// </summary>
    public static void Initialize(Dictionary<int, Irrelevant.Assets.Scripts.World.Players.RoundResult> result, bool isUserCustomServer, TournamentGame tournamentGame)
    {
        // Turns off on-demand-only saving and saves the profile at once, so the round's results
        // are written before the screen is shown.
        Profile.SynchronizeWithPlayerPrefsOnDemandOnly = false;
        Profile.SynchronizeWithPlayerPrefsImmediately();
        didAudioPlay = false;
        IsUserCustomServer = isUserCustomServer;

        // Cleared on every call, so a test-drive model from an earlier tournament does not carry
        // over into this round.
        testDriveHelicopterModelType = null;
        if (tournamentGame != null)
        {
            IsTournament = true;
            // The lists are copied, because DrawResultListOnSliderForTournament sorts the results
            // list in place.
            TournamentCurrentGameResults = tournamentGame.Results.ToList();
            TournamentCurrentGamePlayers = tournamentGame.Players.ToList();
            TournamentRoundLevel = tournamentGame.RoundLevel;

            // In a test drive, the model required by the current tournament is stored so that
            // every row shows that model.
            if (HelicopterInfoHelper.IsHelicopterTestDrive(tournamentGame))
            {
                if (GuiTournamentUpdater.CurrentTournament.Requirements.HelicopterModelType.HasValue)
                {
                    testDriveHelicopterModelType = ((HelicopterModelType)GuiTournamentUpdater.CurrentTournament.Requirements.HelicopterModelType.Value);
                }
            }
        }
        else
        {
            IsTournament = false;
            TournamentCurrentGameResults = null;
            TournamentCurrentGamePlayers = null;
        }

        GuiMenuInGameMultiplayerChat.HideKeyboard();

        roundResults = result;
        // Reset before the scan below, so a value left from an earlier round is never used.
        mineUserId = -1;

        var userIdsForSearch = string.Empty;
        // Scans every result. The local helicopter gives mineUserId. Every other helicopter with a
        // positive ProfileUserId is added to a comma-separated list, for example "12,57", for the
        // Game Center search. Keys with no helicopter are skipped.
        foreach (var roundResult in result)
        {
            Helicopter h = PlayerFactory.GetHelicopter(roundResult.Key);

            if (h != null)
            {
                if (h.IsMine)
                {
                    mineUserId = h.UserOrderNamber;
                }
                else if (h.ProfileUserId > 0)
                {
                    // A comma is added only when the list already holds an id, so the list never
                    // starts with a separator.
                    userIdsForSearch = string.Format("{0}{1}{2}", userIdsForSearch, string.IsNullOrEmpty(userIdsForSearch) ? string.Empty : ",", h.ProfileUserId);
                }
            }
        }

        GetGameCenterUserIds(userIdsForSearch);

        // The pending rewards are copied before the helper's list is cleared, so the pop-up keeps
        // its own list.
        rewards = new List<RewardBase>(RewardHelper.RewardsToShow);
        needToShowRewards = rewards.Count > 0;
        RewardHelper.ClearRewardsToShow();

        // The rank pop-up is shown only when the rank changed during the round.
        needToShowNewRank = CommonGameObject.Instance.OldRank != CommonGameObject.Instance.NewRank;

        // Random.Range with int arguments leaves out the upper bound, so this gives 1 to 4 times
        // ten: 10, 20, 30 or 40.
        helicopterDiscount = UnityEngine.Random.Range(1, 5) * 10;

        FacebookHelper.ClearShareFlags();
        // Sets the loading screen to the current map, which Play and Repair and Play reload
        // through OnResumeClick.
        GuiMenuLoadingLevel.LevelToLoad = GameContent.Instance.Map;
        GuiMenuLoadingLevel.Description = null;
        lastTournamentCost = 0;

        if (Version.Device == Device.Android)
        {
            Ad360.ShowAd();
        }
    }

    /// <summary>
    /// Draws at most one thing per pass, in order of priority: the bank message, then the new-rank
    /// pop-up, then the reward pop-up, and only when none of these is pending the results view.
    /// Each pop-up returns early, so the results appear only after every pop-up is dismissed.
    /// </summary>
    public static void OnGui()
    {
        // The joystick is read only while no level is loading and a pad is known. A press calls
        // PressedButtonByIndex with the current selectedIndex.
        if (!GuiMenuLoadingLevel.IsShowing && JoystickGameController.IsHasKnowPads)
        {
            GuiMenuJoystick.Update();
            GuiMenuJoystick.JoystickGameControllerPressed(ref selectedIndex, PressedButtonByIndex);
        }

        // The bank message is queued as a notification and then cleared, so it takes one pass and
        // the next pass goes on to the other checks.
        if (GameContent.Instance.ShowGetBankMessage)
        {
            string resultsText = string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.YouWinPaidGame), GameContent.Instance.GetGoldCount);
            AlertHelper.AddNotification(resultsText, false);
            GameContent.Instance.GetGoldCount = 0;
            GameContent.Instance.ShowGetBankMessage = false;
            return;
        }

        if (needToShowNewRank)
        {
            Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawGotNewRank(CommonGameObject.Instance.OldRank, CommonGameObject.Instance.NewRank, HideNewRank, helicopterDiscount);
            return;
        }

        if (needToShowRewards)
        {
            Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawPresentReward(rewards, HideRewards, slider);
            return;
        }

        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawBorderLine();
        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawNavigationLine();
        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawZebra();
        DrawRoundResults();
        DrawIcons();
        if (IsTournament)
        {
            DrawTextHeader();
        }
    }

    public static void Update()
    {
        slider.Update();
    }

    /// <summary>
    /// Repeats the button order drawn in DrawIcons, so each index runs the same action as the icon
    /// drawn there. Index 0 is always Menu.
    /// </summary>
    private static void PressedButtonByIndex()
    {
        switch (selectedIndex)
        {
            case 0:
                {
                    OnMenuClick();
                    break;
                }
            case 1:
                {
                    // On a custom server or in a tournament, only Menu comes before Share, so
                    // index 1 is Share there. Otherwise it is Play.
                    if (!IsUserCustomServer && !IsTournament)
                    {
                        OnResumeClick();
                    }
                    else if (FacebookBinding.IsLoggedIn && !Version.IsWebVK)
                    {
                        FacebookHelper.ShareRoundResultOnFacebook();
                    }
                    break;
                }
            case 2:
                {
                    // Index 2 is Share when the repair is unaffordable and its icon not drawn.
                    if (!IsUserCustomServer && !IsTournament && MoneyHelper.GetCostOfRepair() <= Profile.Pilot.Money)
                    {
                        OnRepairAndPlayAgainClick();
                    }
                    else if (!IsUserCustomServer && !IsTournament && FacebookBinding.IsLoggedIn && !Version.IsWebVK)
                    {
                        FacebookHelper.ShareRoundResultOnFacebook();
                    }
                    break;
                }
            // Index 3 exists only with Menu, Play and Repair all drawn, followed by Share.
            case 3:
                {
                    if (FacebookBinding.IsLoggedIn && !Version.IsWebVK)
                    {
                        FacebookHelper.ShareRoundResultOnFacebook();
                    }
                    break;
                }
        }
    }

    #region Buttons handlers
    /// <summary>
    /// Called with the bonus id in objects[0], which is cast to int and then to UpgradeBonus. It
    /// computes the one-day gold price after the VIP discount. If the pilot has enough gold, it
    /// opens a confirmation that passes the same objects array on to OnMultiplayerBuyBonusOkClick.
    /// Otherwise it shows the not-enough-money message.
    /// </summary>
    public static void OnMultiplayerBuyBonusClick(object[] objects)
    {
        if (objects == null || objects.Length == 0)
        {
            return;
        }
        var bonus = (UpgradeBonus)(int)objects[0];
        var priceInGold = UpgradeBonusHelper.GetPriceInGoldForUpgradeBonusForOneDay(bonus, VipStatusHelper.BoostDiscountInPercentages);

        if (Profile.Pilot.Gold >= priceInGold)
        {
            var stringMessageForBoosterPack = string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.DoYouReallyWantToBuyBoostOnOneDayFor), UpgradeBonusHelper.GetNameForUpgradeBonus(bonus), MoneyHelper.GetFormattedMoneyString(priceInGold));

            // The confirmation text is built in three parts: the localized question, the bonus
            // name, and a lowercase description. Silver gets the silver text, and every other
            // bonus gets the XP text.
            stringMessageForBoosterPack += " " + UpgradeBonusHelper.GetNameForUpgradeBonus(bonus) + " ";

            stringMessageForBoosterPack += bonus == UpgradeBonus.Silver
                                               ? LocalizationManager.ToLocalizedString(LocalizationKey.BoostSilverDescription).ToLower()
                                               : LocalizationManager.ToLocalizedString(LocalizationKey.BoostXpDescription).ToLower();

            UpgradeBonusHelper.ShowBuyUpgradeBonusMessage(bonus, priceInGold, OnMultiplayerBuyBonusOkClick, objects, OnMultiplayerBuyBonusCancelClick, null, stringMessageForBoosterPack);
        }
        else
        {
            Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(new object[] { true, priceInGold, false });
        }
    }
    #endregion

    /// <summary>
    /// Picks the message under the local pilot's row from tournamentLevel and tournamentMyPlace.
    /// Both are set just before this call in DrawResultListOnSliderForTournament. Levels 1 to 5 use
    /// the round label methods, 11 and 12 use the qualification ones, and any other level gives an
    /// empty string.
    /// </summary>
    private static string GetTournamentLabel()
    {
        var result = string.Empty;
        switch (tournamentLevel)
        {
            case 1:
                {
                    result = GetTournamentLabelForFinal();
                    break;
                }
            case 2:
                {
                    result = GetTournamentLabelForSemiFinal();
                    break;
                }
            case 3:
                {
                    result = GetTournamentLabelForQuoterFinal();
                    break;
                }
            case 4:
                {
                    result = GetTournamentLabelForEigthFinal();
                    break;
                }
            case 5:
                {
                    result = GetTournamentLabelFor16Final();
                    break;
                }
            case 11:
                {
                    result = GetTournamentLabelForSecondQualification();
                    break;
                }
            case 12:
                {
                    result = GetTournamentLabelForFirstQualification();
                    break;
                }
        }
        return result;
    }

    private static string GetTournamentLabelForFinal()
    {
        return string.Empty;
    }

    /// <summary>
    /// Places 1 and 2 get the "reached the final" message, place 3 gets no message, and any lower
    /// place gets the "haven't reached" message.
    /// </summary>
    private static string GetTournamentLabelForSemiFinal()
    {
        if (tournamentMyPlace < 3)
        {
            return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.CongratsYouHaveReached),
                                 LocalizationManager.ToLocalizedString(LocalizationKey.RoundFinal).ToLower());
        }
        if (tournamentMyPlace == 3)
        {
            return string.Empty;
        }

        return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.YouHaventReached),
                                 LocalizationManager.ToLocalizedString(LocalizationKey.RoundFinal).ToLower());
    }

    /// <summary>
    /// Places 1 and 2 get the "reached" message for the next round, and every other place gets the
    /// "haven't reached" one. The semifinal, quarterfinal and level-5 methods differ only in which
    /// round key they use.
    /// </summary>
    private static string GetTournamentLabelForQuoterFinal()
    {
        if (tournamentMyPlace < 3)
        {
            return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.CongratsYouHaveReached),
                                 LocalizationManager.ToLocalizedString(LocalizationKey.RoundFinal2).ToLower());
        }

        return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.YouHaventReached),
                                 LocalizationManager.ToLocalizedString(LocalizationKey.RoundFinal2).ToLower());
    }

    private static string GetTournamentLabelForEigthFinal()
    {
        if (tournamentMyPlace < 3)
        {
            return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.CongratsYouHaveReached),
                                 LocalizationManager.ToLocalizedString(LocalizationKey.RoundFinal4).ToLower());
        }
        return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.YouHaventReached),
                                 LocalizationManager.ToLocalizedString(LocalizationKey.RoundFinal4).ToLower());
    }

    private static string GetTournamentLabelFor16Final()
    {
        if (tournamentMyPlace < 3)
        {
            return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.CongratsYouHaveReached),
                                 LocalizationManager.ToLocalizedString(LocalizationKey.RoundFinal8).ToLower());
        }
        return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.YouHaventReached),
                                 LocalizationManager.ToLocalizedString(LocalizationKey.RoundFinal8).ToLower());
    }

    private static string GetTournamentLabelForSecondQualification()
    {
        return LocalizationManager.ToLocalizedString(LocalizationKey.QualificationsCompletedWatchForTheResults);
    }

    /// <summary>
    /// Every place gets the same message, because the shown code does not check tournamentMyPlace
    /// here.
    /// </summary>
    private static string GetTournamentLabelForFirstQualification()
    {
        return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.CongratsYouHaveReached),
                                 LocalizationManager.ToLocalizedString(LocalizationKey.TheNextStageOfQualifying).ToLower());
    }

    /// <summary>
    /// Only places 1 to 3 have a texture. Any other place returns null.
    /// </summary>
    private static Texture GetTextureForPlace()
    {
        Texture tex = null;
        if (tournamentMyPlace == 1)
        {
            tex = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTournamentPlace1"];
        }
        if (tournamentMyPlace == 2)
        {
            tex = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTournamentPlace2"];
        }
        if (tournamentMyPlace == 3)
        {
            tex = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTournamentPlace3"];
        }
        return tex;
    }

    /// <summary>
    /// Lays out the bottom buttons in this order: Menu, then Play and Repair and Play outside
    /// custom servers and tournaments, then Share when signed in to Facebook. btnY is each icon's
    /// slot. numberOfButtons is passed to DrawIcon for every icon, and the joystick highlight goes
    /// to the icon whose slot equals selectedIndex. Example: an ordinary round with the repair
    /// affordable and Facebook signed in gives four buttons with slots 0 to 3.
    /// </summary>
    private static void DrawIcons()
    {
        var btnY = 0;
        bool repairAvalileble = true;
        bool moneyEnoughToRepair = MoneyHelper.GetCostOfRepair() <= Profile.Pilot.Money;
        bool needToDrawRepairButton = repairAvalileble && moneyEnoughToRepair;
        // On a custom server or in a tournament only the Menu button counts. Otherwise Play is
        // counted, and Repair only when the pilot can pay for the repair.
        int numberOfButtons = IsUserCustomServer || IsTournament ? 1 : needToDrawRepairButton ? 3 : 2;

        // The index is clamped before the Share button is counted, so with a pad the selection
        // stays within the buttons other than Share.
        if (selectedIndex > numberOfButtons - 1 && JoystickGameController.IsHasKnowPads)
        {
            selectedIndex = numberOfButtons - 1;
        }

        bool needToDrawFacebookShareButton = FacebookBinding.IsLoggedIn && !Version.IsWebVK;
        if (needToDrawFacebookShareButton)
        {
            numberOfButtons += 1;
        }

        var menuString = LocalizationManager.ToLocalizedString(LocalizationKey.MainMenu);
        // Russian uses a fixed menu label in place of the localized one.
        if (Profile.ProfileData.Language == Language.Russian)
        {
            menuString = "В Меню";
        }

        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"], menuString.ToUpper(),
                                    OnMenuClick, btnY, numberOfButtons, btnY == selectedIndex, false);
        btnY++;
        if (!IsUserCustomServer && !IsTournament)
        {
            Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconResume"], LocalizationManager
                .ToLocalizedString(LocalizationKey.Play).ToUpper(), OnResumeClick, btnY, numberOfButtons, btnY == selectedIndex, false);
            btnY++;
            if (needToDrawRepairButton)
            {
                var repairAndPlayString = LocalizationManager.ToLocalizedString(LocalizationKey.RepairAndPlay);
                // German and French use fixed shorter labels in place of the localized one.
                if (Profile.ProfileData.Language == Language.German)
                {
                    repairAndPlayString = "Rep. und spielen";
                }
                if (Profile.ProfileData.Language == Language.French)
                {
                    repairAndPlayString = "Rep. et rejouer";
                }

                Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconRepairAndPlayAgain"], repairAndPlayString.ToUpper(),
                                    OnRepairAndPlayAgainClick, btnY, numberOfButtons, btnY == selectedIndex, false);
                btnY++;
            }
        }

        // Once the round has been shared, the icon is drawn with the shared flag set and the last
        // flag cleared, and it is no longer shown as the joystick selection.
        if (needToDrawFacebookShareButton)
        {
            Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuFacebookIcon"], LocalizationManager.ToLocalizedString(LocalizationKey.Share)
                .ToUpper(), FacebookHelper.ShareRoundResultOnFacebook, btnY, numberOfButtons
                , btnY == selectedIndex && !FacebookHelper.RoundResultWasSharedOnFacebook, FacebookHelper.RoundResultWasSharedOnFacebook, !FacebookHelper.RoundResultWasSharedOnFacebook);
        }
    }

    private static void DrawResultListOnSlider()
    {
        if (IsTournament)
        {
            DrawResultListOnSliderForTournament();
        }
        else
        {
            DrawResultListOnSliderForMultiplayer();
        }
    }

    /// <summary>
    /// Builds the tournament title above the list from TournamentRoundLevel. Levels 11 and 12 use
    /// the selection label with " #2" or " #1" added. Levels 5 down to 1 use the round labels. Any
    /// other level gives an empty header in the round-finish format. Level 1 replaces the whole
    /// text with the tournament-finished status.
    /// </summary>
    private static void DrawTextHeader() {
        var header = string.Empty;

        var roundLevel = TournamentRoundLevel;
        switch (roundLevel) {
            case 11:
            case 12:
                header = LocalizationManager.ToLocalizedString(LocalizationKey.RoundSelection);
                break;
            case 5:
                header = LocalizationManager.ToLocalizedString(LocalizationKey.RoundFinal16);
                break;
            case 4:
                header = LocalizationManager.ToLocalizedString(LocalizationKey.RoundFinal8);
                break;
            case 3:
                header = LocalizationManager.ToLocalizedString(LocalizationKey.RoundFinal4);
                break;
            case 2:
                header = LocalizationManager.ToLocalizedString(LocalizationKey.RoundFinal2);
                break;
            case 1:
                header = LocalizationManager.ToLocalizedString(LocalizationKey.RoundFinal);
                break;
        }

        if (roundLevel == 12) {
            header = header + " #1";
        }

        if (roundLevel == 11) {
            header = header + " #2";
        }

        var text = string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.TournamentRoundFihish), header);
        // The rectangle uses 960 by 200 with position and width scaled, and the text is centred at
        // the top.
        Rect labelRect = RectHelper.CreateScaledRect(
            ScaleType.ScalePositionAndWidth,
            0,
            1,
            960,
            200,
            0,
            0
        );

        var resultsTextStyle = StyleHelper.LabelStyle;
        resultsTextStyle.alignment = TextAnchor.UpperCenter;
        resultsTextStyle.normal.textColor = ColorHelper.LightBlueColor;

        if (roundLevel == 1) {
            text = LocalizationManager.ToLocalizedString(LocalizationKey.StatusTournamentFinished);
        }

        LabelHelper.GuiLabel(labelRect, text, resultsTextStyle);
    }

    /// <summary>
    /// Draws one row per tournament result, ordered by Rating from highest to lowest, so the row
    /// number is the place. The local pilot's row is taller, uses the profile's own data, and on
    /// every pass sets the place, cap and reward state that the label, texture and payout read.
    /// Names, ranks and stats from roundResults replace the defaults when the user id is a key
    /// there.
    /// </summary>
    private static void DrawResultListOnSliderForTournament()
    {
        var rowIndex = 0;
        var items = 0;

        // Sorts the list in place on every pass. This works because Initialize stores its own copy
        // of the tournament results.
        TournamentCurrentGameResults.Sort((i1, i2) => -i1.Rating.CompareTo(i2.Rating));

        foreach (TournamentGameResult tournamentCurrentGameResult in TournamentCurrentGameResults)
        {
            var needToShowItemAsPlayer = false;
            Rank? rank = null;
			string rewardStringLeftPart = null, rewardStringRightPart = null;
            var needToShowRewardRank = false;
            int step;
            string userName = null;
            var gameCenterUserId = 0;
            string userFBId = string.Empty;
            var userID = 0;
            var userColor = ColorHelper.LightGreyColor;
            var money = -1;
            var experience = -1;
            HelicopterModelType? heliType = null;
            string label = null;
            Texture tex = null;
            int lastGold = 0;
            int rewardGold = 0;

            if (tournamentCurrentGameResult.UserId == mineUserId)
            {
                // The row number is the 1-based place, checked against the number of round results
                // to decide a good game.
                SetGoodGame(rowIndex + 1, roundResults.Count);
                needToShowItemAsPlayer = true;

                tournamentLevel = TournamentRoundLevel;
                tournamentMyPlace = rowIndex + 1;
                // The cap and the prize apply to everyone in round level 1, and in level 2 only to
                // place 3. Example: level 2, place 3 sets both flags; level 2, place 1 sets
                // neither.
                needToDrawTournamentCapOnMe = (tournamentLevel == 1)
                                            || ((tournamentLevel == 2) && (tournamentMyPlace == 3));
                tournamentNeedToGiveReward =
                    ((tournamentLevel == 2) && (tournamentMyPlace == 3)) ||
                    (tournamentLevel == 1);

                // A win in levels below 6 means place 1 or 2, or having the cap. Example: level 3,
                // place 2 plays YouWin. didAudioPlay makes sure the sound plays on the first pass
                // only.
                var youWinCap = (tournamentLevel < 6) && (tournamentMyPlace < 3) || (needToDrawTournamentCapOnMe);
                var youLoseCap = ((!youWinCap) && (tournamentNeedToGiveReward));
                if (!didAudioPlay)
                {
                    if (youWinCap)
                    {
                        AudioManager.Play(AudioEvent.YouWin, 1, 1f);
                    }
                    if (youLoseCap)
                    {
                        AudioManager.Play(AudioEvent.YouLoose, 1, 1f);
                    }
                    didAudioPlay = true;
                }

                rank = Profile.Pilot.Rank;
                step = Irrelevant.Assets.Scripts.GuiMenu.Consts.StatisticsItemBigHeight;
                userName = Profile.Pilot.Name;
                userFBId = Profile.FBUserId;
                userID = mineUserId;
                userColor = Irrelevant.Assets.Scripts.GUI.GuiColorManager.GetColorById(mineUserId);
				rewardStringLeftPart = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.GetExperienceStringLeftPart();
				rewardStringRightPart = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.GetExperienceStringRightPart();

                // When the rank changed, the experience line is replaced by the new rank and its
                // gold reward, for example "<rank>, +<gold>".
                if (CommonGameObject.Instance.OldRank != CommonGameObject.Instance.NewRank)
                {
                    needToShowRewardRank = true;
                    var gold = RankHelper.GetGoldRewardForRank(rank.Value);
                    rewardStringLeftPart = LocalizationManager.ToLocalizedString(LocalizationKey.NewRankAchieved) + ":";
                    rewardStringRightPart = RankHelper.GetRankString(CommonGameObject.Instance.NewRank) + string.Format(", +{0}", gold);
                }

                label = GetTournamentLabel();
                tex = GetTextureForPlace();

                // The prize is based on the entry cost stored in the profile. When that cost is
                // zero because an earlier pass already paid, the cost kept in lastTournamentCost
                // is used, so later passes still show the same prize.
                if (tournamentNeedToGiveReward)
                {
                    lastGold = Profile.Pilot.LastTournamentCost;
                    if (lastGold == 0)
                    {
                        lastGold = lastTournamentCost;
                    }
                    rewardGold = GuiTournamentWin.GetGoldByRound(tournamentLevel, tournamentMyPlace, lastGold);
                    // Gold is added only while the profile still holds a positive entry cost.
                    // Zeroing that cost and saving right away means the repeated GUI passes pay
                    // the prize only once, and the payout is logged as a tournament reward.
                    if ((Profile.Pilot.LastTournamentCost > 0) && (rewardGold > 0))
                    {
                        Profile.Pilot.Gold += rewardGold;
                        lastTournamentCost = Profile.Pilot.LastTournamentCost;
                        Profile.Pilot.LastTournamentCost = 0;
                        Profile.SynchronizeWithPlayerPrefsImmediately();
                        NetworkManager.LogMoney(Enums.MoneyHistoryType.TournamentReward, string.Empty, rewardGold, true, debitCreditCardAccount: false, comment: string.Empty);
                    }
                }
            }
            else
            {
                needToShowItemAsPlayer = false;
                step = Irrelevant.Assets.Scripts.GuiMenu.Consts.StatisticsItemSmallHeight;
                // Rows for other players fall back to the tournament player list for the name and
                // id. When the id is not found, the name stays null and the id stays 0.
                var player = TournamentCurrentGamePlayers.FirstOrDefault(p => p.UserId == tournamentCurrentGameResult.UserId);
                if (player != null)
                {
                    userName = player.PilotName;
                    userID = player.UserId;
                }
            }

            // When the results hold this user id, their name, ids, rank, color, money, experience
            // and model replace the values set above, including those of the local pilot's row.
            var item = roundResults.Where(pair => pair.Key == tournamentCurrentGameResult.UserId).Select(k => k.Value).FirstOrDefault();
            if (item != null)
            {
                userName = item.UserName;
                gameCenterUserId = item.GameCenterUserId;
                userFBId = item.FacebookUserId;
                rank = item.Rank;
                userColor = item.UserColor;
                money = item.Money;
                experience = (int)item.Experience;
                heliType = item.HelicopterModel;
            }

            if (testDriveHelicopterModelType != null)
            {
                heliType = testDriveHelicopterModelType.Value;
            }

			// Kills are the result's Frags. Deaths are Deaths plus Crashes.
			Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawStatisticsItem(userID, userFBId, gameCenterUserId, needToShowItemAsPlayer, needToShowItemAsPlayer, items, (rowIndex + 1).ToString(), rank,
                                                       userName, userColor, money, experience, tournamentCurrentGameResult.Frags,
                                                       tournamentCurrentGameResult.Deaths + tournamentCurrentGameResult.Crashes,
                                                       rewardStringLeftPart, rewardStringRightPart, needToShowRewardRank, heliType, needToShowItemAsPlayer,
                                                       needToDrawTournamentCapOnMe, label, tex, lastGold, rewardGold);
            // items is the running vertical offset. A player's row moves it by the big height and
            // every other row by the small height.
            items += step;
            rowIndex++;
        }
    }

    /// <summary>
    /// Draws ordinary rounds in the order the dictionary enumerates its pairs, with the row number
    /// as the shown position. Only the local pilot's row is tall and uses the profile rank and the
    /// experience or new-rank reward text. Every other row is drawn from its RoundResult.
    /// </summary>
    private static void DrawResultListOnSliderForMultiplayer()
    {
        var rowIndex = 0;
        var items = 0;

        foreach (var kvp in roundResults)
        {
            var userId = kvp.Key;
            var result = kvp.Value;
            var needToShowItemAsPlayer = false;

            var rank = result.Rank;
            string rewardStringLeftPart = null, rewardStringRightPart = null;
            bool needToShowRewardRank = false;
            int step;

            if (userId == mineUserId)
            {
                // The row number is also passed as the position when deciding whether this counts
                // as a good game.
                SetGoodGame(rowIndex + 1, roundResults.Count);
                needToShowItemAsPlayer = true;
                rank = Profile.Pilot.Rank;
                step = Irrelevant.Assets.Scripts.GuiMenu.Consts.StatisticsItemBigHeight;
                
                rewardStringLeftPart = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.GetExperienceStringLeftPart();
                rewardStringRightPart = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.GetExperienceStringRightPart();
                if (CommonGameObject.Instance.OldRank != CommonGameObject.Instance.NewRank)
                {
                    needToShowRewardRank = true;
                    var gold = RankHelper.GetGoldRewardForRank(rank);
                    rewardStringLeftPart = LocalizationManager.ToLocalizedString(LocalizationKey.NewRankAchieved) + ":";
                    rewardStringRightPart = RankHelper.GetRankString(CommonGameObject.Instance.NewRank) + string.Format(", +{0}", gold);
                }
            }
            else
            {
                needToShowItemAsPlayer = false;
                step = Irrelevant.Assets.Scripts.GuiMenu.Consts.StatisticsItemSmallHeight;
            }

			Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawStatisticsItem(result.ProfileUserId, result.FacebookUserId, result.GameCenterUserId, needToShowItemAsPlayer, needToShowItemAsPlayer, items, (rowIndex + 1).ToString(), rank,
                                                        result.UserName, result.UserColor, result.Money, (int)result.Experience, result.HitCount, result.DeathCount,
                                                        rewardStringLeftPart, rewardStringRightPart, needToShowRewardRank, result.HelicopterModel);
            items += step;
            rowIndex++;
        }
    }

    /// <summary>
    /// Sets up the slider and fills it with the list for the current mode, then draws the vertical
    /// scroll bar to the right of it. It returns early when roundResults is null and there is no
    /// tournament result list.
    /// </summary>
    private static void DrawRoundResults()
    {
        if (roundResults == null && (!IsTournament || (TournamentCurrentGameResults == null)))
        {
            return;
        }
        var dy = 9;
        // The content height is one big row plus small rows for everyone else, minus dy. A
        // tournament uses its own result count in place of the round result count.
        var bigItemHeight = Irrelevant.Assets.Scripts.GuiMenu.Consts.StatisticsItemSmallHeight * (roundResults.Count - 1) + Irrelevant.Assets.Scripts.GuiMenu.Consts.StatisticsItemBigHeight - dy;
        if (IsTournament && (TournamentCurrentGameResults != null))
        {
            bigItemHeight = Irrelevant.Assets.Scripts.GuiMenu.Consts.StatisticsItemSmallHeight * (TournamentCurrentGameResults.Count - 1) + Irrelevant.Assets.Scripts.GuiMenu.Consts.StatisticsItemBigHeight - dy;
        }
        var windowWidth = 730;

        int scrollViewX = Irrelevant.Assets.Scripts.GuiMenu.Consts.MainWindowSmallLeft;
        int scrollViewY = 56;
        int scrollViewWidth = windowWidth;
        // The visible area is one big row and three small rows minus dy, so with four rows the
        // content height equals the visible height.
        int scrollViewHeight = Irrelevant.Assets.Scripts.GuiMenu.Consts.StatisticsItemSmallHeight * 3 + Irrelevant.Assets.Scripts.GuiMenu.Consts.StatisticsItemBigHeight - dy;

        int scrollViewNotScaledX = Irrelevant.Assets.Scripts.GuiMenu.Consts.MainWindowSmallLeftNotScaleFrom;
        int scrollViewNotScaledY = scrollViewY - 15;
        int scrollViewNotScaledHeight = Irrelevant.Assets.Scripts.GuiMenu.Consts.MainWindowSmallTopNotScaleFrom;

        
        // The list must be drawn between BeginSlider and EndSlider. DrawResultListOnSlider is
        // called between them, with row offsets measured from the slider's top.
        slider.BeginSlider(
            scrollViewX,
            scrollViewNotScaledY,
            scrollViewWidth,
            scrollViewHeight,
            scrollViewNotScaledX,
            scrollViewNotScaledHeight,
            0,
            0,
            scrollViewWidth,
            bigItemHeight,
            GuiMenuSliderType.Vertical,
            ScaleType.ScalePosition,
            ScaleType.ScalePosition
            );

        DrawResultListOnSlider();

        slider.EndSlider();

        slider.DrawVerticalScrollBar(scrollViewX + scrollViewWidth, scrollViewNotScaledY, scrollViewHeight, scrollViewNotScaledX, scrollViewNotScaledHeight);
    }

    private static void HideRewards(object[] parameters)
    {
        needToShowRewards = false;
    }

    private static void HideNewRank(object[] parameters)
    {
        needToShowNewRank = false;
    }

    private static void OnMenuClick()
    {
        // Tells the loading screen to return to the tournament view when the round was a
        // tournament, before going back to the menu.
        GuiMenuLoadingLevel.NeedToDrawTournamentBack = IsTournament;
        PlayerFactory.GoToMenu();
    }

    /// <summary>
    /// Repairs the pilot's helicopter first, then follows the same path as Play.
    /// </summary>
    private static void OnRepairAndPlayAgainClick()
    {
        Profile.Pilot.Helicopter.Repair();
        OnResumeClick();
    }

    /// <summary>
    /// Clears the finished game's data and then starts the next one. A training free-fly mission
    /// reloads its own mission, and any other round joins a general server.
    /// </summary>
    private static void OnResumeClick()
    {
        CommonGameObject.Instance.ActivateGui();
        GameContent.ClearGameData();

        if (PlayerFactory.IsTrainingFreeFlyMission)
        {
            PlayerFactory.LoadTraining(PlayerFactory.MissionDescription);    
        }
        else
        {
            NetworkManager.JoinGame(ServerType.General);
        }
    }

    /// <summary>
    /// Needs the objects array passed through from OnMultiplayerBuyBonusClick, with the bonus id at
    /// 0, the price as an int at 1 and a bool at 3. Only a null or empty array is rejected, so a
    /// shorter array with values missing would throw here. After the purchase, a Silver bonus adds
    /// the price to Money and logs it, and an Xp bonus adds it to Experience.
    /// </summary>
    private static void OnMultiplayerBuyBonusOkClick(object[] objects)
    {
        if (objects == null || objects.Length == 0)
        {
            return;
        }

        var bonus = (UpgradeBonus)(int)objects[0];
        var priceInGold = (int)objects[1];
        var isUpgradeBonusInQuestionDrawn = (bool)objects[3];

        UpgradeBonusHelper.BuyUpgradeBonusForOneDay(bonus, isUpgradeBonusInQuestionDrawn, VipStatusHelper.BoostDiscountInPercentages);

        if (bonus == UpgradeBonus.Silver)
        {
            Profile.Pilot.Money += priceInGold;
            NetworkManager.LogMoney(Enums.MoneyHistoryType.BoostPurchase, string.Empty, priceInGold, credit: false, debitCreditCardAccount: false, comment: "Bought SilverBoost");
        }

        if (bonus == UpgradeBonus.Xp)
        {
            Profile.Pilot.Experience += priceInGold;
        }

		// The rank is checked again after the purchase. If the new experience changed it, the
		// round counts as a good game and the new-rank pop-up is shown on the next pass.
		CommonGameObject.Instance.NewRank = Profile.Pilot.Rank;
		if (CommonGameObject.Instance.OldRank != CommonGameObject.Instance.NewRank)
		{
			CommonGameObject.Instance.HasPlayedGoodGame = true;
			needToShowNewRank = true;
		}
    }

    private static void OnMultiplayerBuyBonusCancelClick(object[] objects)
    {
    }

    /// <summary>
    /// A round counts as good only with at least four players and a position that is not one of the
    /// last two. Example: with six players, positions 1 to 4 qualify; with three players, no
    /// position does.
    /// </summary>
    private static void SetGoodGame(int position, int numberOfPlayers)
    {
        if ((numberOfPlayers >= 4) && (position <= numberOfPlayers - 2))
        {
            CommonGameObject.Instance.HasPlayedGoodGame = true;
        }
    }

    /// <summary>
    /// An empty id list skips the search. Otherwise the comma-separated ids are sent and
    /// UsersSearchCompleted handles the reply.
    /// </summary>
    private static void GetGameCenterUserIds(string profileUserIds)
    {
        if (string.IsNullOrEmpty(profileUserIds))
        {
            return;
        }
        ChaosGameCenterManager.SearchUsersByUserProfileIds(profileUserIds, UsersSearchCompleted);
    }

    /// <summary>
    /// Writes each Game Center id into the matching RoundResult by ProfileUserId, changing the
    /// objects held in roundResults. Rows drawn afterwards pick up the ids, and results with no
    /// match keep their current id.
    /// </summary>
    private static void UsersSearchCompleted(List<User> users)
    {
        foreach (var result in roundResults)
        {
            var userWithGameCenter = users.Find(u => u.UserId == result.Value.ProfileUserId);
            if (userWithGameCenter != null)
            {
                result.Value.GameCenterUserId = userWithGameCenter.Id;
            }
        }
    }
}
