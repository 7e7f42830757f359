using System;

using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts;
using Assets.Scripts.GuiMenu;
using Assets.Scripts.Device;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils;
using Assets.Scripts.Utils.Network;
using Assets.Scripts.Utils.Price;
using Assets.Scripts.World.Players;
using Assets.Scripts.World.Players.PilotData.FreeBonus;
using Assets.Scripts.World.Players.PilotData.UpgradeBonus;
using Assets.Plugins.Analytics;
using Assets.Plugins.PushPlugin;
using Assets.Plugins.GameCenter;
using Assets.Scripts.World.Players.PilotData.Missions;

using UnityEngine;
using Irrelevant.Utils;
using Irrelevant.Assets.Scripts.GuiMenu;
using Irrelevant.Assets.Scripts.Menu;
using Irrelevant.Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.GameCenter;

using Plugins.GameCenter;

public static class GuiMenuMain
{
    public static bool IsNewHeliAvalible { get; set; }

    /// <summary>
    /// Определяет не надо ли сейчас анимировать появление основных кнопок навигации (как сразу после старта игры).
    /// </summary>
    private static bool isAnimatingOnStartUp = true;

    private static float animatedProgressOnStartUpStartedSecondAgo = 0;

    private static readonly float AnimatedProgressOnStartUpMaxTimeInSeconds = 0.3f;

    private const float MainCameraAgle = 0;

    public static bool DontShowLogoAnimation = false;

    public static bool IsEnterKeyPressed;

    public static bool IsUnlocking;

    private static readonly ActionTimer<object> CheckForGameCenterMessagesTimer = new ActionTimer<object>(args => ChaosGameCenterManager.LoadPrivateMessages(),
                                                                            60);

    private static int connectToServerAnimation = 1;

    private static float connectToServerAnimationSign = 1;

    private const bool NeedToDrawTournamentNewIcon = false;

    public static void Awake()
    {
        HideDropUps();

        ResetAnimationOnStartUp();
        GuiMenuCameraHelper.StartRotation(GameDialog.MainMenu);

        MenuKeyboard.Awake();
        FreeBonusHelper.ResetSuncFields();

        if (Version.Device == UnityUtils.Device.Android && !Profile.AskedToUseGooglePlay && !Profile.NoPilots)
        {
            Profile.AskedToUseGooglePlay = true;
            
            AlertHelper.AddAlert("Google+", LocalizationManager.ToLocalizedString(LocalizationKey.Connect2Google),
                                true, (p) =>
                                {
                                    Profile.IsUseGooglePlay = true;
                                    GooglePlay.Login();
                                });
        }
        NetworkManager.DoCheckStickers();
    }

    /// <summary>
    /// Рисует полоску с топливом
    /// </summary>
    /// <param name="top"></param>
    public static void DrawFuelInfo(int top = 430)
    {
        int fuelLevel = Profile.Pilot.FuelLevelInBarrel;

        // Рисуем фон (обрамление полоски)
        Texture   fuelBackground     = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuFuelOuter"];
        Rect      fuelBackgroundRect = RectHelper.CreateScaledRect( ScaleType.ScalePosition,
                                                                    955 - fuelBackground.width - 15, top,
                                                                    fuelBackground.width, fuelBackground.height,
                                                                    960, 450);

        GUI.DrawTexture(fuelBackgroundRect, fuelBackground);
        ButtonHelper.Button(fuelBackgroundRect, FuelManager.OnFuelBarrelClick);

        DrawFuelProgressBar(fuelLevel, top);
        DrawFuelLevelLabels(fuelLevel, top, 955 - fuelBackground.width - 15, fuelBackground.width, fuelBackground.height);
    }

    public static void NavigationButtonPressed(object[] parameters)
    {
        var navigationButtonType = (NavigationButtonType)(int)parameters[0];

        if (navigationButtonType == NavigationButtonType.StatisticsNoGameCenter && !NetworkManager.IsInternetAvailable)
            return;

        //Кнопка игровой центр
        if (navigationButtonType == NavigationButtonType.GameCenter)
        {
            if (!NetworkManager.IsInternetAvailable || ((ChaosGameCenterManager.MineUser == null || ChaosGameCenterManager.Frends == null) && !string.IsNullOrEmpty(Profile.ProfileData.GameCenterName)))
                return;
        }

        //Кнопка выход
        if (navigationButtonType == NavigationButtonType.Exit)
        {
            AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.Confirmation),
                                 LocalizationManager.ToLocalizedString(LocalizationKey.WantToExit), true,
                                 o => Application.Quit());
        }
        else
        {
            if (navigationButtonType == NavigationButtonType.Tournament)
            {
                GuiMenuMain.OnTournamentButtonClick();
            }
            else if (navigationButtonType == NavigationButtonType.Multiplayer)
            {
                GuiMenuMain.OnMultiplayerClick();
            }
            else if (navigationButtonType == NavigationButtonType.Profile && CanUseGameCenter)
            {
                GuiMenuMain.OnProfileStatisticsClick();
            }
            else if (navigationButtonType == NavigationButtonType.Options)
            {
                GuiMenuMain.OnSettingsInfoClick();
            }
            else
            {
                HideDropUps();

                // Кнопка Игровой центр
                if (navigationButtonType == NavigationButtonType.GameCenter && ProfileDataLocal.ProfileData.IsGuest)
                {
                    AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.Notification),
                                         LocalizationManager.ToLocalizedString(LocalizationKey.PleaseRegister), false, param =>
                                         {
                                             GuiMenuProfile.GoToRegisterForm = true;
                                             GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Profile);
                                         });
                }
                else if (navigationButtonType == NavigationButtonType.GameCenter && !GuiMenuMain.CanUseGameCenter)
                {
                    AlertHelper.AddNotification(string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.YetFriendsNetworkAvailableForRanksHigherThan), RankHelper.GetRankString(RankHelper.MinRankForUsingGameCenter)));
                }
                else
                {
                    isAnimating = true;
                    animatedProgressStartedSecondAgo = 0.0f;

                    CreateAnimationForExitDialog(navigationButtonType);
                }
            }

            navigationButtonTypeToAnimate = navigationButtonType;
        }

        MenuKeyboard.SetCurrentTabButton(navigationButtonType);

    }

    public static void OnGui()
    {
        // Проверяем, вдруг просиходит создание профиля (без создания профиля у пользователя нет вертолетов)
        if (Profile.NoPilots)
        {
            GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Profile);
            return;
        }

        //  Случай, когда у пользователя нет вертолетов
        if (Profile.Pilot.NoHelicopters)
            GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Shop);

        if (GuiMenuPurchase.NeedOpenVipMarket)
        {
            GuiMenuPurchase.NeedOpenVipMarket = false;
            GuiMenuCommon.Draw.GoToVipMarketPage();
        }

        if (CanUseGameCenter && CommonGameObject.PushNotificationCommand == PushCommand.OpenGameCenterMessages)
            GuiMenuCommon.Click.OnNextDialogClick(GameDialog.GameCenter);

        //Задаем DefaultWidth чтоб кнопка Gamecenter всегда была на месте
        if (!Version.IsMobileOs && !Version.IsWeb)
            DeviceMultipliers.DefaultWidth = 1120;

        // Рисуем все кнопки меню
        DrawButton(NavigationButtonType.Profile, 0);
        DrawButton(NavigationButtonType.Hangar, 1);
        if (IsNewHeliAvalible)
            DrawHangarStatusIcon();

        if (!Profile.Pilot.NoHelicopters)
        {
#if !MONO_TOURNAMENT
            DrawButton(NavigationButtonType.Tournament, 2);
            DrawTournamentStatusIcon();
            DrawTournamentTimeLeft();
#endif

            DrawButton(NavigationButtonType.Multiplayer, 3);
        }

        DrawButton(NavigationButtonType.Options, 4);
        if (CanUseGameCenter)
        {
            DrawButton(NavigationButtonType.GameCenter, 5);
            DrawGameCenterNewIcon();
        }
        else
        {
            DrawButton(NavigationButtonType.StatisticsNoGameCenter, 5);
        }

        if (!Version.IsMobileOs && !Version.IsWeb)
            DrawButton(NavigationButtonType.Exit, 6);

        
        DrawDropUps();

        DeviceMultipliers.DefaultWidth = 960;

        SuggestLearningMission();

        // Оценить игру в магазине приложений
        if (Version.IsMobileOs)
            SuggestRate();

        int friendNetworkLeft = DrawGameCenterTopButtons();
        int serverLeft = DrawRegionalServerFlag(friendNetworkLeft);
        DrawOnlineUsersCount(serverLeft);

        DrawMoneyButton(LocalizationManager.ToLocalizedString(LocalizationKey.Shop), 50);
        DrawBonusesButton(LocalizationManager.ToLocalizedString(LocalizationKey.Bonus), 50);

        DrawLogo();

        if (!drawDropUpsProfileStatistics)
        {
            DrawRepairInfo();
        }

        MenuKeyboard.OnGui();
    }

    public static void OnTournamentButtonClick(bool skipMessages)
    {
        if (NetworkManager.IsInternetAvailable)
        {
            HideDropUps();

            float animationTime = AnimationManager.AnimationDurationToSwitchMenuDialogs;
            AnimationManager.LogoFadeOut();
            GuiMenuCameraHelper.AnimateCameraRotationTo(-10f, animationTime);

            if (!skipMessages)
            {
                if (Options.TournamentsEnabled)
                {
                    DelayHelper.Add(animationTime, objects => GuiTournamentMain.Show(), null);
                }
                else
                {
                    AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.DownloadCombatCopters),
                                         LocalizationManager.ToLocalizedString(LocalizationKey.DownloadCombatCoptersDescription), true,
                                         objects => NetworkManager.OpenUrl(Options.CombatCoptersLink), null,
                                         objects => GuiTournamentMain.Show(), null, false, 0f, false, false, true);
                }
            }
            else
            {
                DelayHelper.Add(animationTime, objects => GuiTournamentMain.Show(), null);
            }
        }
    }

    public static void OnTournamentButtonClick()
    {
        OnTournamentButtonClick(false);
    }


    #region UpdateCommon

    public static void Update()
    {
        UpdateAnimation();

        // Обновляем всю связанную с поворотом модели в меню логику
        GuiMenuCommon.RotateHelicopterTouch.UpdateTouchForRotation();

        // Проверяем не пора ли сбросить по времени бонусы
        UpgradeBonusHelper.CheckAllBoostsWithAutoBuyForExpire();

        MenuKeyboard.Update();
        GetIosNotifications();

        CheckForGameCenterMessagesTimer.Tick(null, Time.deltaTime);
    }

    private static void UpdateAnimation()
    {
        if (isAnimating)
        {
            if (animatedProgressStartedSecondAgo > AnimatedProgressMaxTimeInSeconds)
                ExitDialog();
            else
                animatedProgressStartedSecondAgo += Time.deltaTime;
        }

        if (isAnimatingOnStartUp)
        {
            if (animatedProgressOnStartUpStartedSecondAgo > AnimatedProgressOnStartUpMaxTimeInSeconds)
                StopAnimationOnStartUp();
            else
                animatedProgressOnStartUpStartedSecondAgo += Time.deltaTime;
        }
    }

    #endregion


    #region UpdateNavigationButtonsClicksAnimation

    private static readonly float AnimatedProgressMaxTimeInSeconds = 0.3f;

    /// <summary>
    /// Анимация для появления панелей при нажатии на их вкладки
    /// </summary>
    private static NavigationButtonType navigationButtonTypeToAnimate;

    private static bool isAnimating = false;
    private static float animatedProgressStartedSecondAgo = 0.0f;

    private static void CreateAnimationForExitDialog(NavigationButtonType navigationButtonType)
    {
        AnimationManager.LogoFadeOut();
        GuiMenuCameraHelper.AnimateCameraRotationTo(GetGameDialogForNavigationButtonType(navigationButtonType),
                                                    AnimatedProgressMaxTimeInSeconds);
    }

    private static float AnimatingPercentage
    {
        get
        {
            var animatingPercentage = animatedProgressStartedSecondAgo/AnimatedProgressMaxTimeInSeconds;
            if (animatingPercentage < 0)
                animatingPercentage = 0;
            if (animatingPercentage > 1)
                animatingPercentage = 1;

            return animatingPercentage;
        }
    }

    private static void ExitDialog()
    {
        isAnimating = false;
        animatedProgressStartedSecondAgo = 0;

        DoActionForNavigationButton(navigationButtonTypeToAnimate);
    }

    private static void DoActionForNavigationButton(NavigationButtonType navigationButtonType)
    {
        switch (navigationButtonType)
        {
#if !MONO_TOURNAMENT
            case NavigationButtonType.Tournament:
                DialogsHelper.CurrentDialog = GameDialog.ChooseMission;
                break; 
#endif
            case NavigationButtonType.Multiplayer:
                break;
            case NavigationButtonType.Hangar:
                DialogsHelper.CurrentDialog = Profile.Pilot.HelicoptersCount > 0 ? GameDialog.Helicopter : GameDialog.Shop;
                break;
            case NavigationButtonType.Profile:
                DialogsHelper.CurrentDialog = GameDialog.Profile;
                break;
            case NavigationButtonType.Options:
                DialogsHelper.CurrentDialog = GameDialog.Settings;
                break;
            case NavigationButtonType.InfoForWebOnly:
                DialogsHelper.CurrentDialog = GameDialog.Info;
                break;
            case NavigationButtonType.GameCenter:
                DialogsHelper.CurrentDialog = GameDialog.GameCenter;
                break;
            case NavigationButtonType.StatisticsNoGameCenter:
                DialogsHelper.CurrentDialog = GameDialog.TopScores;
                break;

            default:
                throw new ArgumentException(string.Format("Navigation button {0} is not supported.", navigationButtonType));
        }
        DontShowLogoAnimation = false;
        GuiMenuManager.Instance.AwakeDialog();
    }

    private static GameDialog GetGameDialogForNavigationButtonType(NavigationButtonType navigationButtonType)
    {
        switch (navigationButtonType)
        {
#if !MONO_TOURNAMENT
            case NavigationButtonType.Tournament:
                return GameDialog.ChooseMission;
#endif
            case NavigationButtonType.Multiplayer:
                return GameDialog.Multiplayer;
            case NavigationButtonType.Hangar:
                IsNewHeliAvalible = false;
                return GameDialog.Helicopter;
            case NavigationButtonType.Profile:
                return GameDialog.Profile;
            case NavigationButtonType.Options:
                return GameDialog.Settings;
            case NavigationButtonType.InfoForWebOnly:
                return GameDialog.Info;
            case NavigationButtonType.GameCenter:
                return GameDialog.GameCenter;
            case NavigationButtonType.StatisticsNoGameCenter:
                return GameDialog.TopScores;

            default:
                throw new ArgumentException(string.Format("Navigation button {0} is not supported.", navigationButtonType));
        }
    }

    #endregion


    #region NavigationButtons

    public static bool IsBuyingUnlock = false;

    public enum NavigationButtonType
    {
        Tournament,
        Multiplayer,
        Hangar,
        Profile,
        Options,
        InfoForWebOnly,
        GameCenter,
        StatisticsNoGameCenter,
        Exit,
        None
    }

    public static bool CanUseGameCenter
    {
        get { return !Version.IsWebVK && !Version.IsMetro && (Profile.Pilot.Experience >= RankHelper.GetMinExperienceForRank(RankHelper.MinRankForUsingGameCenter) && ProfileDataLocal.ProfileData.IsAuthorizedUser && !ProfileDataLocal.ProfileData.IsGuest); }
    }

    private static string GetLabelForNavigationButton(NavigationButtonType navigationButtonType)
    {
        switch (navigationButtonType)
        {
            case NavigationButtonType.Tournament:
                return LocalizationManager.ToLocalizedString(LocalizationKey.Tournaments);
            case NavigationButtonType.Multiplayer:
                return LocalizationManager.ToLocalizedString(LocalizationKey.Play);
            case NavigationButtonType.Hangar:
                return LocalizationManager.ToLocalizedString(LocalizationKey.Hangar);
            case NavigationButtonType.Profile:
                return LocalizationManager.ToLocalizedString(LocalizationKey.Profile);
            case NavigationButtonType.Options:
                return LocalizationManager.ToLocalizedString(LocalizationKey.Options);
            case NavigationButtonType.InfoForWebOnly:
                return LocalizationManager.ToLocalizedString(LocalizationKey.Info);
            case NavigationButtonType.GameCenter:
                return LocalizationManager.ToLocalizedString(LocalizationKey.Friends);
            case NavigationButtonType.StatisticsNoGameCenter:
                return LocalizationManager.ToLocalizedString(LocalizationKey.Statistics);
            case NavigationButtonType.Exit:
                return LocalizationManager.ToLocalizedString(LocalizationKey.Quit);

            default:
                throw new ArgumentException(string.Format("Navigation button {0} is not supported.", navigationButtonType));
        }
    }

    private static Texture GetTextureForNavigationButton(NavigationButtonType navigationButtonType)
    {
        switch (navigationButtonType)
        {
            case NavigationButtonType.Tournament:
                return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTournamentIcon"];
            case NavigationButtonType.Multiplayer:
                return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconCompaign"];
            case NavigationButtonType.Hangar:
                return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconHangar"];
            case NavigationButtonType.InfoForWebOnly:
                return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconInstructions"];
            case NavigationButtonType.Profile:
                return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconProfile"];
            case NavigationButtonType.Options:
                return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconOptions"];
            case NavigationButtonType.GameCenter:
                return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuGameCenterIcon"];
            case NavigationButtonType.StatisticsNoGameCenter:
                return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconStatistics"];
            case NavigationButtonType.Exit:
                return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconExit"];

            default:
                throw new ArgumentException(string.Format("Navigation button {0} is not supported.", navigationButtonType));
        }
    }

    private static class MenuKeyboard
    {
        public static TabButtons CurrentTabButton { get; set; }

        public enum TabButtons
        {
            Tournament,
            Multiplayer,
            Settings,
            GameCenterOrStatistics, //Тут лежит GameCenter или Statistics
            Exit,
            Profile,
            Hangar
        }

        private static bool CanPressKey
        {
            get { return timeLeftToPressKey <= 0 && !isAnimating && !isAnimatingOnStartUp && !AlertHelper.IsActive && !AppleControllerInstruction.IsActive; }
        }

        public static void Awake()
        {
            isCursorOnDropUpsLocalOnline = false;
            isOnlineSelected = false;
            isPersonalSelected = false;
            isOfflineSelected = false;

            isCursorOnDropUpsProfileStatistics = false;
            isStatisticsOnProfileSelected = false;

            isCursorOnDropUpsSettingsInfo = false;
            isInfoSelected = false;

            CheckCurrentTabButton();
        }

        public static void OnGui()
        {
            if (!Version.IsMobileOs)
            {
            }
        }

        public static void SetCurrentTabButton(NavigationButtonType navigationButtonType)
        {
            TabButtons currentTabButton = TabButtons.Tournament;
            switch (navigationButtonType)
            {
                case NavigationButtonType.Profile:
                    currentTabButton = TabButtons.Profile;
                    break;
                case NavigationButtonType.Hangar:
                    currentTabButton = TabButtons.Hangar;
                    break;
                case NavigationButtonType.Tournament:
                    currentTabButton = TabButtons.Tournament;
                    break;
                case NavigationButtonType.Multiplayer:
                    currentTabButton = TabButtons.Multiplayer;
                    break;
                case NavigationButtonType.Options:
                    currentTabButton = TabButtons.Settings;
                    break;
                case NavigationButtonType.GameCenter:
                    currentTabButton = TabButtons.GameCenterOrStatistics;
                    break;
                case NavigationButtonType.StatisticsNoGameCenter:
                    currentTabButton = TabButtons.GameCenterOrStatistics;
                    break;
                case NavigationButtonType.Exit:
                    currentTabButton = TabButtons.Exit;
                    break;
            }
            CurrentTabButton = currentTabButton;
        }

        public static void Update()
        {
            if (!(Version.IsMobileOs && !GameControllerApple.IsConnected && !JoystickGameController.IsHasKnowPads))
            {
                CheckLeftRightKeys();
                CheckUpDownKeys();
                CheckEnterKey();

                UpdateTimeToPressKey();
            }
        }

        private static void CheckCurrentTabButton()
        {
            drawDropUpsLocalOnline       = CurrentTabButton == TabButtons.Multiplayer;
            drawDropUpsProfileStatistics = CurrentTabButton == TabButtons.Profile && CanUseGameCenter;
            drawDropUpsSettingsInfo      = CurrentTabButton == TabButtons.Settings;
        }

        private static void CheckEnterKey()
        {
            IsEnterKeyPressed = false;
            if (CanPressKey)
            {
                if (Input.GetKeyUp(KeyCode.KeypadEnter)            ||
                    Input.GetKeyUp(KeyCode.Return)                 ||
                    GameControllerApple.IsButtonX ||
                    (JoystickGameController.IsHasKnowPads && JoystickGameController.isPressed(ControllerButtons.BUTX)))
                {
                    IsEnterKeyPressed = true;
                    if (CurrentNavigationButtonType != NavigationButtonType.None)
                    {
                        Logger.Log("CheckNavButtons");
                        CheckNavButtons();
                    }
                }
            }
        }

        public static NavigationButtonType CurrentNavigationButtonType
        {
            get
            {
                var currentNavigationButtonType = NavigationButtonType.None;
                switch (CurrentTabButton)
                {
                    case TabButtons.Profile:
                        currentNavigationButtonType = NavigationButtonType.Profile;
                        break;
                    case TabButtons.Hangar:
                        currentNavigationButtonType = NavigationButtonType.Hangar;
                        break;
                    case TabButtons.Tournament:
                        currentNavigationButtonType = NavigationButtonType.Tournament;
                        break;
                    case TabButtons.Multiplayer:
                        currentNavigationButtonType = NavigationButtonType.Multiplayer;
                        break;
                    case TabButtons.Settings:
                        currentNavigationButtonType = NavigationButtonType.Options;
                        break;
                    case TabButtons.GameCenterOrStatistics:
                        currentNavigationButtonType = CanUseGameCenter ? NavigationButtonType.GameCenter : NavigationButtonType.StatisticsNoGameCenter;
                        break;
                    case TabButtons.Exit:
                        currentNavigationButtonType = NavigationButtonType.Exit;
                        break;
                    default:
                        break;
                }

                return currentNavigationButtonType;
            }
        }

        private static void CheckLeftRightKeys()
        {
            if (IsKeyPressed(KeyCode.LeftArrow))
            {
                if (CurrentTabButton == TabButtons.Multiplayer && isCursorOnDropUpsLocalOnline)
                {
                    if (isPersonalSelected)
                    {
                        isOnlineSelected = true;
                        isPersonalSelected = false;
                    }
                    else if (isOnlineSelected)
                    {
                        isOnlineSelected = false;
                        isOfflineSelected = true;
                    }
                    else if (isOfflineSelected)
                    {
                        isOfflineSelected = false;
                    }
                    else
                    {
                        isPersonalSelected = true;
                    }
                }
                else if (CurrentTabButton == TabButtons.Profile && isCursorOnDropUpsProfileStatistics)
                {
                    isStatisticsOnProfileSelected = !isStatisticsOnProfileSelected;
                }
                else if (CurrentTabButton == TabButtons.Settings && isCursorOnDropUpsSettingsInfo)
                {
                    isInfoSelected = !isInfoSelected;
                }
                else
                {
                    if (CurrentTabButton == TabButtons.Tournament)
                        CurrentTabButton = (TabButtons)(Enum.GetValues(typeof(TabButtons)).Length - 1);
                    else
                        CurrentTabButton = (TabButtons)((int)CurrentTabButton - 1);

                    if (CurrentTabButton == TabButtons.Exit)
                    {
                        if (GameControllerApple.IsConnected || JoystickGameController.IsHasKnowPads)
                        {
                            if (CurrentTabButton == TabButtons.Tournament)
                                CurrentTabButton = (TabButtons)(Enum.GetValues(typeof(TabButtons)).Length - 1);
                            else
                                CurrentTabButton = (TabButtons)((int)CurrentTabButton - 1);
                        }
                    }

                    CheckCurrentTabButton();
                }
            }
            if (IsKeyPressed(KeyCode.RightArrow))
            {
                if (CurrentTabButton == TabButtons.Multiplayer && isCursorOnDropUpsLocalOnline)
                {
                    if (isOnlineSelected)
                    {
                        isOnlineSelected = false;
                        isPersonalSelected = true;
                    }
                    else if (isOfflineSelected)
                    {
                        isOfflineSelected = false;
                        isOnlineSelected = true;
                    }
                    else if (isPersonalSelected)
                    {
                        isPersonalSelected = false;
                    }
                    else
                    {
                        isOfflineSelected = true;
                    }
                }
                else if (CurrentTabButton == TabButtons.Profile && isCursorOnDropUpsProfileStatistics)
                {
                    isStatisticsOnProfileSelected = !isStatisticsOnProfileSelected;
                }
                else if (CurrentTabButton == TabButtons.Settings && isCursorOnDropUpsSettingsInfo)
                {
                    isInfoSelected = !isInfoSelected;
                }
                else
                {
                    if ((int) CurrentTabButton == Enum.GetValues(typeof (TabButtons)).Length - 1)
                        CurrentTabButton = TabButtons.Tournament;
                    else
                        CurrentTabButton = (TabButtons)((int)CurrentTabButton + 1);

                    if (CurrentTabButton == TabButtons.Exit)
                    {

                        if (GameControllerApple.IsConnected || JoystickGameController.IsHasKnowPads)
                        {
                            if ((int)CurrentTabButton == Enum.GetValues(typeof(TabButtons)).Length - 1)
                                CurrentTabButton = TabButtons.Tournament;
                            else
                                CurrentTabButton = (TabButtons)((int)CurrentTabButton + 1);
                        }
                    }
                    CheckCurrentTabButton();
                }
            }
        }

        private static void CheckNavButtons()
        {
            if (CurrentNavigationButtonType == NavigationButtonType.Multiplayer)
            {
                if (isCursorOnDropUpsLocalOnline)
                {
                    if (isOnlineSelected)
                    {
                        if (NetworkManager.IsInternetAvailable)
                            OnOnlineClick();
                    }
                    else if (isPersonalSelected)
                    {
                        OnPersonalServersClick();
                    }
                    else if (isOfflineSelected)
                    {
                        OnLocalClick();
                    }
                    else
                    {
                        OnMissionsClick();
                    }
                }
                else
                {
                    if (NetworkManager.IsInternetAvailable)
                        OnOnlineClick();
                }
            }
            else if (CurrentNavigationButtonType == NavigationButtonType.Profile)
            {
                if (isCursorOnDropUpsProfileStatistics)
                {
                    if (isStatisticsOnProfileSelected)
                        OnStatisticsDropUpClick();
                    else
                        OnProfileDropUpClick();
                }
                else
                {
                    OnProfileDropUpClick();
                }
            }
            else if (CurrentNavigationButtonType == NavigationButtonType.Options)
            {
                if (isCursorOnDropUpsSettingsInfo)
                {
                    if (isInfoSelected)
                        OnInfoDropUpClick();
                    else
                        OnSettingsDropUpClick();
                }
                else
                {
                    OnSettingsDropUpClick();
                }
            }
            else
            {
                NavigationButtonPressed(new object[] { CurrentNavigationButtonType });
            }
        }

        private static void CheckUpDownKeys()
        {
            if (CurrentTabButton == TabButtons.Multiplayer)
            {
                if (IsKeyPressed(KeyCode.UpArrow))
                {
                    isCursorOnDropUpsLocalOnline = true;
                }
                if (IsKeyPressed(KeyCode.DownArrow))
                {
                    isCursorOnDropUpsLocalOnline = false;
                    isOnlineSelected = false;
                    isPersonalSelected = false;
                    isOfflineSelected = false;
                }
            }
            if (CurrentTabButton == TabButtons.Profile && CanUseGameCenter)
            {
                if (IsKeyPressed(KeyCode.UpArrow))
                {
                    isCursorOnDropUpsProfileStatistics = true;
                }
                if (IsKeyPressed(KeyCode.DownArrow))
                {
                    isCursorOnDropUpsProfileStatistics = false;
                    isStatisticsOnProfileSelected = false;
                }
            }
            if (CurrentTabButton == TabButtons.Settings)
            {
                if (IsKeyPressed(KeyCode.UpArrow))
                {
                    isCursorOnDropUpsSettingsInfo = true;
                }
                if (IsKeyPressed(KeyCode.DownArrow))
                {
                    isCursorOnDropUpsSettingsInfo = false;
                    isInfoSelected = false;
                }
            }
        }

        private static bool IsKeyPressed(KeyCode keyCode)
        {
            bool specKeyPressed = false;
            if (GameControllerApple.IsConnected)
            {
                if (keyCode == KeyCode.LeftArrow)
                {
                    specKeyPressed = GameControllerApple.AxisX < -0.05f;
                }
                else if (keyCode == KeyCode.RightArrow)
                {
                    specKeyPressed = GameControllerApple.AxisX > 0.05f;
                }
                else if (keyCode == KeyCode.UpArrow)
                {
                    specKeyPressed = GameControllerApple.AxisY > 0.05f;
                }
                else if (keyCode == KeyCode.DownArrow)
                {
                    specKeyPressed = GameControllerApple.AxisY < -0.05f;
                }
            }
            else if (JoystickGameController.IsHasKnowPads)
            {
                if (keyCode == KeyCode.LeftArrow)
                {
                    specKeyPressed = JoystickGameController.AxisXInMenu < -0.05f;                    
                }
                else if (keyCode == KeyCode.RightArrow)
                {
                    specKeyPressed = JoystickGameController.AxisXInMenu > 0.05f;
                }
                else if (keyCode == KeyCode.UpArrow)
                {
                    specKeyPressed = JoystickGameController.AxisYInMenu > 0.05f;
                }
                else if (keyCode == KeyCode.DownArrow)
                {
                    specKeyPressed = JoystickGameController.AxisYInMenu < -0.05f;
                }
            }            

            var keyPressed = CanPressKey && (Input.GetKey(keyCode) || specKeyPressed);
            
            if (keyPressed)
                timeLeftToPressKey = TimeBeetweenPressingKeys;

            return keyPressed;
        }

        private static float timeLeftToPressKey = 0;

        private const float TimeBeetweenPressingKeys = 0.25f;

        private static void UpdateTimeToPressKey()
        {
            if (timeLeftToPressKey > 0)
            {
                timeLeftToPressKey = timeLeftToPressKey - Time.deltaTime;
                if (timeLeftToPressKey < 0)
                    timeLeftToPressKey = 0;
            }
        }
    }

    #endregion

    #region Animation on statup

    private static void CreateCameraRotationAnimationForStartUp()
    {
        if (GuiMenuManager.Instance != null && GuiMenuManager.Instance.CameraObject != null)
        {
            var rotationInitialInDegrees = -5;
            var rotationTargetInDegrees = GuiMenuCameraHelper.GetInitialCameraRotationInDegreesForMenu(GameDialog.MainMenu);
            var usedAccuracyForRotation = 0.1f;

            var currentCameraRotationAngle = GuiMenuManager.Instance.CameraObject.transform.rotation.eulerAngles.y;
            var rotationCurrentInDegrees = Mathf.Abs(rotationTargetInDegrees - currentCameraRotationAngle) < usedAccuracyForRotation
                                               ? rotationTargetInDegrees - rotationInitialInDegrees
                                               : currentCameraRotationAngle;

            GuiMenuCameraHelper.AnimateCameraRotation(rotationCurrentInDegrees, rotationTargetInDegrees, 0f,
                                                      AnimatedProgressOnStartUpMaxTimeInSeconds);
        }
    }

    private static void ResetAnimationOnStartUp()
    {
        isAnimatingOnStartUp = true;

        if (!DontShowLogoAnimation)
            AnimationManager.LogoFadeIn();

        CreateCameraRotationAnimationForStartUp();
    }

    private static void StopAnimationOnStartUp()
    {
        isAnimatingOnStartUp = false;
        animatedProgressOnStartUpStartedSecondAgo = 0;
    }

    private static float AnimatingOnStartUpPercentage
    {
        get
        {
            var animatingPercentage = animatedProgressOnStartUpStartedSecondAgo / AnimatedProgressOnStartUpMaxTimeInSeconds;
            if (animatingPercentage < 0)
                animatingPercentage = 0;
            if (animatingPercentage > 1)
                animatingPercentage = 1;

            return animatingPercentage;
        }
    }

    #endregion

    #region Suggestions

    private static void StartLearningMission(object[] objects)
    {
        MissionDescriptionBase missionDescription = new MissionDescriptionTutorial();
        missionDescription.ComplexityDegree = ComplexityDegree.Easy;
        MissionHelper.SetMissionCompleted(missionDescription.Key, ComplexityDegree.Easy);

        PlayerFactory.LoadTraining(missionDescription);
    }

    private static void SuggestLearningMission()
    {
        var missionDescription = new MissionDescriptionTutorial();
        if (!MissionHelper.IsMissionCompleted(missionDescription.Key, ComplexityDegree.Easy))
        {
            AlertHelper.AddAlert(missionDescription.ShortName,
                                 LocalizationManager.ToLocalizedString(LocalizationKey.StartLearningMission), true, StartLearningMission, null, RefuseLearningMission, null, false, 1e7f, false);
        }
    }

    private static void RefuseLearningMission(object[] objects)
    {
        Assets.Plugins.Analytics.Analytics.LogEvent("Tutorial", "tutorial_no", string.Empty, 0L);
        MissionHelper.SetMissionCompleted(new MissionDescriptionTutorial().Key, ComplexityDegree.Easy);
    }

    private static void SuggestRate()
    {
        if (Profile.Pilot.Experience > RankHelper.GetMinExperienceForRank(Rank.Corporal)/2)
        {
            DateTime dateLastTime;
            //Дата последнего раза
            if (!DateTime.TryParse(Profile.ProfileData.RateSuggestionShowedLastTime, out dateLastTime) || dateLastTime + new TimeSpan(12, 0, 0) < DateTime.Now || Profile.ProfileData.RateSuggestionShowedVersion != Options.FullVersion)
            {
                if (CommonGameObject.Instance.HasPlayedGoodGame)
                {
                    AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.Notification), LocalizationManager.ToLocalizedString(LocalizationKey.RateTheGameOnAppStore), true, OnRateClick, null, OnRateRefuseClick, null, false, 0f, false);   
                }
            }
        }
    }

    private static void OnRateClick(object[] objects)
    {
        Profile.ProfileData.RateSuggestionShowedVersion  = Options.FullVersion;
        Profile.ProfileData.RateSuggestionShowedLastTime = (DateTime.Now + new TimeSpan(30, 0, 0, 0)).ToString();
        GuiMenuCommon.Click.GoToRateApplicationPage();
    }

    private static void OnRateRefuseClick(object[] objects)
    {
        Profile.ProfileData.RateSuggestionShowedVersion  = Options.FullVersion;
        Profile.ProfileData.RateSuggestionShowedLastTime = DateTime.Now.ToString();
    }
    #endregion

    #region DrawButtons

    private static void DrawButton(NavigationButtonType navigationButtonType, int index)
    {
        Texture   iconTexture = GetTextureForNavigationButton(navigationButtonType);
        string    iconLabel   = GetLabelForNavigationButton(navigationButtonType);

        var opacity = 1f;
        if (isAnimatingOnStartUp)
            opacity = AnimatingOnStartUpPercentage;
        if (isAnimating && navigationButtonTypeToAnimate != navigationButtonType)
            opacity = 1 - AnimatingPercentage;

        if (navigationButtonType == NavigationButtonType.GameCenter)
        {
            //Кнопка Игрового центра, если нету подключени к сети
            if (!NetworkManager.IsInternetAvailable || ((ChaosGameCenterManager.MineUser == null || ChaosGameCenterManager.Frends == null) && !string.IsNullOrEmpty(Profile.ProfileData.GameCenterName)))
                opacity *= 0.5f;

            //Нельзя пользоваться GameCenter для рангов ниже min
            if (!CanUseGameCenter)
                opacity *= 0.5f;
        }

        //Кнопка статистика, если нету подключени к сети
        if (navigationButtonType == NavigationButtonType.StatisticsNoGameCenter && !NetworkManager.IsInternetAvailable)
            opacity *= 0.5f;

        //Кнопка Турнир, если нету подключени
        if (navigationButtonType == NavigationButtonType.Tournament && !NetworkManager.IsInternetAvailable)
            opacity *= 0.5f;

        bool forceOnState = ((isAnimating && navigationButtonTypeToAnimate == navigationButtonType)
                             || (drawDropUpsLocalOnline && navigationButtonType == NavigationButtonType.Multiplayer
                                 || drawDropUpsProfileStatistics && navigationButtonType == NavigationButtonType.Profile
                                 || drawDropUpsSettingsInfo && navigationButtonType == NavigationButtonType.Options));
        forceOnState = forceOnState || (navigationButtonType == MenuKeyboard.CurrentNavigationButtonType && (!Version.IsMobileOs || GameControllerApple.IsConnected || JoystickGameController.IsHasKnowPads));
        forceOnState = forceOnState && !isAnimatingOnStartUp;

        GuiMenuCommon.Draw.DrawIcon(iconTexture, iconLabel, NavigationButtonPressed,
                       new object[] { navigationButtonType }, index, 6, forceOnState, isActive: !isAnimating, opacity: opacity);
    }

    private static void DrawHangarStatusIcon()
    {
        var icon = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuTournamentStatusIconNew"];

        int left = 162;
        int top = 504;

        if (!Version.IsMobileOs && DialogsHelper.CurrentDialog == GameDialog.MainMenu)
            top += 10;

        if (icon != null)
        {
            var iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 20 - icon.width / 2, top + 17, icon.width, icon.height, left, top);
            GUI.DrawTexture(iconRect, icon);
        }
    }

    private static void DrawDropUps()
    {
        DrawOnlineOfflineDropUps();
        DrawProfileStatisticsDropUps();
        DrawSettingsInfoDropUps();
    }

    private static void DrawOnlineOfflineDropUps()
    {
        if (drawDropUpsLocalOnline)
        {
            string text = LocalizationManager.ToLocalizedString(LocalizationKey.Local);
            GuiMenuCommon.Draw.DrawDropUp(OnLocalClick, (!(Version.IsMobileOs && !GameControllerApple.IsConnected && !JoystickGameController.IsHasKnowPads)) && isCursorOnDropUpsLocalOnline && isOfflineSelected ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonRightOn"] : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonRight"
                         ], GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLocal"], text, false, 3, 6);

            text = LocalizationManager.ToLocalizedString(LocalizationKey.Online);
            GuiMenuCommon.Draw.DrawDropUp(OnOnlineClick, (!(Version.IsMobileOs && !GameControllerApple.IsConnected && !JoystickGameController.IsHasKnowPads)) && isCursorOnDropUpsLocalOnline && isOnlineSelected ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNoOn"] : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNo"
                         ], GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuOnline"], text, true, 3, 6,
                                          NetworkManager.CanJoinMultiplayer && NetworkManager.IsInternetAvailable);

            text = LocalizationManager.ToLocalizedString(LocalizationKey.PlayerGames);
            GuiMenuCommon.Draw.DrawDropUp(OnPersonalServersClick, (!(Version.IsMobileOs && !GameControllerApple.IsConnected && !JoystickGameController.IsHasKnowPads)) && isCursorOnDropUpsLocalOnline && isPersonalSelected ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNoOn"] : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNo"
                         ], GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuPersonalServer"], text, true, 3, 6,
                                          NetworkManager.IsInternetAvailable, left: 733);

            DrawPersonalServersCountIcon();

            text = LocalizationManager.ToLocalizedString(LocalizationKey.Missions);
            GuiMenuCommon.Draw.DrawDropUp(OnMissionsClick, (!(Version.IsMobileOs && !GameControllerApple.IsConnected && !JoystickGameController.IsHasKnowPads)) && isCursorOnDropUpsLocalOnline && !isPersonalSelected && !isOnlineSelected && !isOfflineSelected ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNoOn"] : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNo"
                         ], GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionsDropUpIcon"], text, true, 3, 6, true, left: 283);

            DrawAvailableNotCompletedMissionCountIcon();
        }
    }

    private static void DrawProfileStatisticsDropUps()
    {
        if (drawDropUpsProfileStatistics)
        {
            string text = LocalizationManager.ToLocalizedString(LocalizationKey.Profile);
            GuiMenuCommon.Draw.DrawDropUp(OnProfileDropUpClick, (!(Version.IsMobileOs && !GameControllerApple.IsConnected && !JoystickGameController.IsHasKnowPads)) && isCursorOnDropUpsProfileStatistics && !isStatisticsOnProfileSelected ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonRightOn"] : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonRight"
                         ], GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuProfileDropUp"], text, false, 1, 6, left: 0);

            text = LocalizationManager.ToLocalizedString(LocalizationKey.Statistics);
            GuiMenuCommon.Draw.DrawDropUp(OnStatisticsDropUpClick, (!(Version.IsMobileOs && !GameControllerApple.IsConnected && !JoystickGameController.IsHasKnowPads)) && isCursorOnDropUpsProfileStatistics && isStatisticsOnProfileSelected ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNoOn"] : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNo"
                         ], GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuStatisticsDropUp"], text, true, 1, 6,
                                          NetworkManager.IsInternetAvailable, left: 150);
        }
    }

    private static void DrawSettingsInfoDropUps()
    {
        if (drawDropUpsSettingsInfo)
        {
            string text = LocalizationManager.ToLocalizedString(LocalizationKey.Settings);
            GuiMenuCommon.Draw.DrawDropUp(OnSettingsDropUpClick, (!(Version.IsMobileOs && !GameControllerApple.IsConnected && !JoystickGameController.IsHasKnowPads)) && isCursorOnDropUpsSettingsInfo && !isInfoSelected ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonRightOn"] : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonRight"
                         ], GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuSettingsDropUp"], text, false, 4, 6);

            text = LocalizationManager.ToLocalizedString(LocalizationKey.Info);
            GuiMenuCommon.Draw.DrawDropUp(OnInfoDropUpClick, (!(Version.IsMobileOs && !GameControllerApple.IsConnected && !JoystickGameController.IsHasKnowPads)) && isCursorOnDropUpsSettingsInfo && isInfoSelected ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNoOn"] : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNo"
                         ], GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuInfoDropUp"], text, true, 4, 6);
        }
    }

    private static void DrawGameCenterNewIcon()
    {
        var isInternetAvaliable = NetworkManager.IsInternetAvailable;

        if(isInternetAvaliable)
        {
            int left = 810;
            int top = 504;

            if (!Version.IsMobileOs && DialogsHelper.CurrentDialog == GameDialog.MainMenu)
                top += 10;

            int countReceiver = GuiMenuGameCenter.UnreadCommandsCount + GuiMenuGameCenter.UnreadMessagesCount + GuiMenuGameCenter.FriendRequestsCount;
            if (countReceiver > 0)
            {
                var icon = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuGameCenterIconNew"];

                var iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 17, top + 15, icon.width, icon.height, left, top);

                var opacity = 1f;
                if (isAnimatingOnStartUp)
                    opacity = AnimatingOnStartUpPercentage;
                if (isAnimating && navigationButtonTypeToAnimate != NavigationButtonType.GameCenter)
                    opacity = 1 - AnimatingPercentage;

                if (!NetworkManager.IsInternetAvailable)
                    opacity *= 0.5f;

                ColorHelper.SetOpacity(opacity);
                GUI.DrawTexture(iconRect, icon);

                var guiStyle = StyleHelper.LabelStyle;
                guiStyle.normal.textColor = Color.black;
                guiStyle.alignment = TextAnchor.UpperCenter;
                FontHelper.SetFontSize(FontSize.Pt24);

                iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top + 14, 60, 100, left, top);
                LabelHelper.GuiLabel(iconRect, countReceiver.ToString(), guiStyle);

                ColorHelper.ResetOpacity();
            }
        }
    }

    private static void DrawPersonalServersCountIcon()
    {
        if (NetworkManager.IsInternetAvailable)
        {
            int left = 733;
            int leftNotScaleFrom = GuiMenuCommon.Draw.GetLeftForIcon(3, 6) - 53;

            int top = 417;
            int topNotScaleFrom = 514;

            int countReceiver = PhotonNetworkManager.UserServers.Count;
            if (countReceiver > 0)
            {
                var icon = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuGameCenterIconNew"];

                var iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 17 - 10, top + 15 - 10, icon.width, icon.height, leftNotScaleFrom, topNotScaleFrom);

                var opacity = 1f;
                if (isAnimatingOnStartUp)
                    opacity = AnimatingOnStartUpPercentage;
                if (isAnimating && navigationButtonTypeToAnimate != NavigationButtonType.Multiplayer)
                    opacity = 1 - AnimatingPercentage;

                if (!NetworkManager.IsInternetAvailable)
                    opacity *= 0.5f;

                ColorHelper.SetOpacity(opacity);
                GUI.DrawTexture(iconRect, icon);

                var guiStyle = StyleHelper.LabelStyle;
                guiStyle.normal.textColor = Color.black;
                guiStyle.alignment = TextAnchor.UpperCenter;
                FontHelper.SetFontSize(FontSize.Pt24);

                iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left - 10, top + 14 - 10, 60, 100, leftNotScaleFrom, topNotScaleFrom);
                LabelHelper.GuiLabel(iconRect, countReceiver.ToString(), guiStyle);

                ColorHelper.ResetOpacity();
            }
        }
    }

    private static void DrawAvailableNotCompletedMissionCountIcon()
    {
        int left = 283;
        int leftNotScaleFrom = GuiMenuCommon.Draw.GetLeftForIcon(3, 6) - 53;

        int top = 417;
        int topNotScaleFrom = 514;

        int countReceiver = MissionHelper.GetNotCompletedMissionCount();
        if (countReceiver > 0)
        {
            var icon = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuGameCenterIconNew"];
         
            var iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 17 - 10, top + 15 - 10, icon.width, icon.height, leftNotScaleFrom, topNotScaleFrom);
            GUI.DrawTexture(iconRect, icon);

            var guiStyle = StyleHelper.LabelStyle;
            guiStyle.normal.textColor = Color.black;
            guiStyle.alignment = TextAnchor.UpperCenter;
            FontHelper.SetFontSize(FontSize.Pt24);

            iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left - 10, top + 14 - 10, 60, 100, leftNotScaleFrom, topNotScaleFrom);
            LabelHelper.GuiLabel(iconRect, countReceiver.ToString(), guiStyle);
        }
    }
    
    private static int DrawRegionalServerFlag(int extraLeft)
    {
        int left = 20 + extraLeft;

        // Определяем влаг для данного сервера
        const int Up = 20;
        int       y  = Up + extraLeft;

        var icon = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuFlagUsEu"];
        if (Profile.ProfileData.RegionalServerType == CloudServerRegion.US)
        {
            icon = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuFlagUs"];
        }
        else if (Profile.ProfileData.RegionalServerType == CloudServerRegion.EU)
        {
            icon = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuFlagEu"];
        }
        else if (Profile.ProfileData.RegionalServerType == CloudServerRegion.Asia || Profile.ProfileData.RegionalServerType == CloudServerRegion.Japan)
        {
            icon = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuFlagAsia"];
        }

        var iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, y, 4, icon.width, icon.height, 0, 0);
        GUI.DrawTexture(iconRect, icon);

        FontHelper.SetFontSize(FontSize.Pt30);
        GUIStyle guiStyle = StyleHelper.LabelStyle;
        guiStyle.normal.textColor = ColorHelper.DarkGreyColor;
        guiStyle.alignment = TextAnchor.UpperLeft;
        
        int width = 0;

        var ping = PhotonNetwork.GetPing();
        bool isBadPing = ping <= 0 || !(ping < NetworkManager.BadPing);
        string pingString = ping <= 0 ? " -" : String.Format(" {0}ms", ping);

        int strength = 4;
        if (isBadPing) strength = 0;
        else if (ping > (NetworkManager.BadPing * 3) / 4) strength = 1;
        else if (ping > (NetworkManager.BadPing * 2) / 4) strength = 2;
        else if (ping > (NetworkManager.BadPing * 1) / 4) strength = 3;
        else strength = 4;

        ColorHelper.SetOpacity(0.8f);
        for (int i = 0; i < 4; i++)
        {
            float multiplier = DeviceMultipliers.SizeMultiplier;
            int height = strength > i ? 5 + i * 5 : 3;
            int extraUp = (int)(27 * multiplier) - (int)(height * multiplier);

            int left2 = (int) ((y + icon.width + 10 + 5) * DeviceMultipliers.SizeMultiplier);
            iconRect = new Rect(left2 + i * ((int)(3 * multiplier) + (int)(4 * multiplier)), extraUp,
                            (int)(3 * multiplier), (int)(height * multiplier));
            var progressBarForeTexture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineFore"];
            GUI.DrawTexture(iconRect, progressBarForeTexture);
        }

        ColorHelper.ResetOpacity();

        iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, y + icon.width + 40, 3, 200, 40, 0, 0);
        LabelHelper.GuiLabel(iconRect, pingString, guiStyle);

        width += StyleHelper.GetStringWidth(pingString, guiStyle);

        left += width + 10 + icon.width + 50;

        return left;
    }

    private static void DrawOnlineUsersCount(int left)
    {
        if (NetworkManager.CanJoinMultiplayer)
        {
            FontHelper.SetFontSize(FontSize.Pt30);

            int onlineCount = PhotonNetwork.countOfPlayers + PriceManager.GetOnlinePlayersCount();
            string onlineText = onlineCount.ToString();
            int up = 2;

            var rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, left, up + 2, 960, 200, 0, 0);
            GUIStyle guiStyle = StyleHelper.LabelStyle;
            guiStyle.alignment = TextAnchor.UpperLeft;
            guiStyle.normal.textColor = ColorHelper.OrangeColor;
            LabelHelper.GuiLabel(rect, onlineText, guiStyle);

            int width = StyleHelper.GetStringWidth(onlineText, guiStyle);

            rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, left + width + 5, up, 960, 200, 0, 0);
            guiStyle.normal.textColor = ColorHelper.DarkBlueColor;
            LabelHelper.GuiLabel(rect, LocalizationManager.ToLocalizedString(LocalizationKey.Online).ToLower(), guiStyle);

            rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, left, 0, 250, 80, 0, 0);
            ButtonHelper.Button(rect, () => GuiMenuCommon.Click.OnNextDialogClick(GameDialog.TopScores, 0.2f));
        }
        else
        {
            DrawConnectAnimation(left);
        }
    }

    private static void DrawTournamentButton()
    {
        if (!drawDropUpsProfileStatistics)
        {
            FontHelper.SetFontSize(FontSize.Pt24);

            int left = 17;
            int up = 419;

            Texture icon = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuTournamentButton"];
            var iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, up, icon.width, icon.height, -1, -1);
            GUI.DrawTexture(iconRect, icon);
            ButtonHelper.Button(iconRect, OnTournamentButtonClick);

            GUIStyle guiStyle = StyleHelper.LabelStyle;
            guiStyle.normal.textColor = ColorHelper.OrangeColor;

            iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 67, up + 1, icon.width, icon.height, left, up);
            LabelHelper.GuiLabel(iconRect, "Турнир", guiStyle);

            guiStyle.normal.textColor = ColorHelper.AlmostWhiteColor;

            iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 67, up + 25, icon.width, icon.height, left, up);

            string text = string.Format("{0}: {1}", "Next", "1 Day 02.12");
            
            LabelHelper.GuiLabel(iconRect, text, guiStyle);
        }
    }

    private static void DrawTournamentIconNew()
    {
        var icon = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuTournamentIconNew"];

        int left = 324;
        int top = 514;

        if (!Version.IsMobileOs && DialogsHelper.CurrentDialog == GameDialog.MainMenu)
            top += 10;

        var opacity = 1f;
        if (isAnimatingOnStartUp)
            opacity = AnimatingOnStartUpPercentage;
        if (isAnimating && navigationButtonTypeToAnimate != NavigationButtonType.Tournament)
            opacity = 1 - AnimatingPercentage;

        if (!NetworkManager.IsInternetAvailable)
            opacity *= 0.5f;

        var iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 149 - icon.width, top, icon.width, icon.height, left, top);

        ColorHelper.SetOpacity(opacity);
        GUI.DrawTexture(iconRect, icon);
        ColorHelper.ResetOpacity();

    }

    private static void DrawTournamentStatusIcon()
    {
        var icon = GetTournamentStatusIcon();

        if (icon != null && string.IsNullOrEmpty(GuiMenuTournamentNotification.TournamentTimeLeft))
        {
            int left = 324;
            int top = 504;

            if (!Version.IsMobileOs && DialogsHelper.CurrentDialog == GameDialog.MainMenu)
                top += 10;

            int countReceiver = 1;
            if (countReceiver > 0)
            {
                var opacity = 1f;
                if (isAnimatingOnStartUp)
                    opacity = AnimatingOnStartUpPercentage;
                if (isAnimating && navigationButtonTypeToAnimate != NavigationButtonType.Tournament)
                    opacity = 1 - AnimatingPercentage;
                if (!NetworkManager.IsInternetAvailable)
                    opacity *= 0.5f;

                var iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 20 - icon.width/2, top + 17, icon.width, icon.height, left, top);
                ColorHelper.SetOpacity(opacity);
                GUI.DrawTexture(iconRect, icon);
                ColorHelper.ResetOpacity();
            }
        }
    }

    /// <summary>
    /// Рисует время до конца турнира
    /// </summary>
    private static void DrawTournamentTimeLeft()
    {
        if (!string.IsNullOrEmpty(GuiMenuTournamentNotification.TournamentTimeLeft))
        {
            int left = 324;
            int top = 504;

            if (!Version.IsMobileOs && DialogsHelper.CurrentDialog == GameDialog.MainMenu)
                top += 10;

            FontHelper.SetFontSize(FontSize.Pt30);

            var iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left - 30, top + 13, 100, 100, left, top);
            GUIStyle guiStyle = StyleHelper.LabelStyle;
            guiStyle.normal.textColor = ColorHelper.OrangeColor;
            guiStyle.alignment = TextAnchor.UpperCenter;

            LabelHelper.GuiLabel(iconRect, GuiMenuTournamentNotification.TournamentTimeLeft, guiStyle);
        }
    }

    #endregion

    #region DrawFuel

    private static void DrawFuelProgressBar(int fuelLevel, int top)
    {
        var texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuFuelInner"];
        float fuelInPercent = (float)fuelLevel / (float)FuelManager.MaxFuelLevel;

        float heightFuelBar = fuelInPercent * texture.height;

        int unusedHeight = 0;

        if (fuelInPercent < 0.8 && fuelInPercent > 0.5)
        {
            unusedHeight -= 2;
        }
        else if (fuelInPercent <= 0.5)
        {
            unusedHeight -= 5;
        }

        var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                                                955 - texture.width - 15, top + (texture.height - (int)heightFuelBar) + unusedHeight,
                                                texture.width, (int)heightFuelBar,
                                                960, 450);
        GUI.DrawTexture(rect, texture);
    }

    private static void DrawFuelLevelLabels(int fuelLevel, int top, int left, int width, int height)
    {
        var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                                                left - 10, top - 30,
                                                width + 20, 30,
                                                960, 450);

        FontHelper.SetFontSize(FontSize.Pt24);

        var guiStyle = StyleHelper.LabelStyle;
        guiStyle.normal.textColor = ColorHelper.OrangeColor;
        guiStyle.alignment = TextAnchor.MiddleCenter;

        ColorHelper.SetOpacity(1.0f);

        string text = string.Format("{0}{2} {1}{3}", fuelLevel / 60, 
                                                    fuelLevel % 60, 
                                                    LocalizationManager.ToLocalizedString(LocalizationKey.Minutes),
                                                    LocalizationManager.ToLocalizedString(LocalizationKey.Seconds));
        LabelHelper.GuiLabel(rect, text, guiStyle);
    }

    #endregion

    #region DrawLogo

    private static void DrawLogo()
    {
        if (Version.IsAndroid)
        {
            Texture logo;
            switch (Profile.ProfileData.EffectiveVersionType)
            {
                case VersionType.Lite:
                    logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogoLite"];
                    break;
                case VersionType.Default:
                    logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogo"];
                    break;
                case VersionType.Hd:
                    logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogoHd"];
                    break;
                default:
                    logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogo"];
                    break;
            }

            var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 8, 73, logo.width, logo.height, -1, -1);
            GUI.DrawTexture(rect, logo);
        }
    }

    #endregion

    #region Money

    /// <summary>
    /// Рисует кнопку для покупки водяры
    /// </summary>
    /// <param name="label">Подпись кнопки</param>
    /// <param name="top">Положение кнопки по вертикали</param>
    private static void DrawMoneyButton(string label, int top)
    {
        int left = 744;

        #if !UNITY_WII
        if (MoneyHelper.IsPurchasePageAvailable)
        {
            var iconBuyGold = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuBuyGold4"];
            var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, iconBuyGold.width, iconBuyGold.height, 960, top);
            GUI.DrawTexture(rect, iconBuyGold);
            rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top + 39, 60, 51, 960, top);
            ButtonHelper.Button(rect, OnBuyMoneyClick, null);

            var guiStyle = StyleHelper.LabelStyle;
            guiStyle.normal.textColor = ColorHelper.LightGreyColor;
            guiStyle.alignment = TextAnchor.UpperCenter;

            rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left - 44,
                                                top + iconBuyGold.height, 130, 30,
                                                960, top);
            LabelHelper.GuiLabel(rect, label, guiStyle);
            ButtonHelper.Button(rect, OnBuyMoneyClick, null);
        }
#endif
    }


    /// <summary>
    /// Рисует кнопку для просмотра простейших бонусов
    /// </summary>
    /// <param name="label">Подпись кнопки</param>
    /// <param name="top">Положение кнопки по вертикали</param>
    private static void DrawBonusesButton(string label, int top)
    {
        int left = 830;

#if !UNITY_WII
        if (MoneyHelper.IsPurchasePageAvailable)
        {
            var iconEarnGold = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuEarnGold"];
            var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, iconEarnGold.width, iconEarnGold.height, 960, top);
            GUI.DrawTexture(rect, iconEarnGold);
            rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 34, top + 39, 60, 51, 960, top);
            ButtonHelper.Button(rect, OnShowBonusesClick, null);

            var guiStyle = StyleHelper.LabelStyle;
            guiStyle.normal.textColor = ColorHelper.LightGreyColor;
            guiStyle.alignment = TextAnchor.UpperCenter;

            rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left,
                                                top + iconEarnGold.height, 120, 30,
                                                960, top);
            LabelHelper.GuiLabel(rect, label, guiStyle);
            ButtonHelper.Button(rect, OnShowBonusesClick, null);

            // Рисуем количество бонусов
            FontHelper.SetFontSize(FontSize.Pt24);
            int availableBonusCount = FreeBonusHelper.GetAvailableBonusCount();

            if (availableBonusCount > 0)
            {
                iconEarnGold = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuEarnGoldBall"];
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 70, top + 30, iconEarnGold.width, iconEarnGold.height, 960, top);
                GUI.DrawTexture(rect, iconEarnGold);

                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 70, top + 29, 22, iconEarnGold.height, 960, top);
                LabelHelper.GuiLabel(rect, availableBonusCount.ToString(), guiStyle);
            }
        }
    #endif
    }

    private static void OnBuyMoneyClick()
    {
        AnimationManager.LogoFadeOut();
        GuiMenuPurchase.CurrentTab = GuiMenuPurchase.Tab.Bank;
        GuiMenuCommon.Click.OnNextDialogClick(new object[] { GameDialog.Purchase, AnimatedProgressMaxTimeInSeconds });
    }

    private static void OnShowBonusesClick()
    {
        AnimationManager.LogoFadeOut();
        GuiMenuPurchase.CurrentTab = GuiMenuPurchase.Tab.OtherBonuses;
        GuiMenuCommon.Click.OnNextDialogClick(new object[] { GameDialog.Purchase, AnimatedProgressMaxTimeInSeconds });
    }
    #endregion

    #region Repair

    private static void DrawRepairInfo()
    {
        if (Profile.Pilot.Helicopter.NeedToRepair)
        {
            float wear = Profile.Pilot.Helicopter.Wear;

            DrawRepairLabels(wear);
            DrawRepairProgressBar(wear);
            DrawRepairButton();
        }
    }

    private static void DrawRepairLabels(float wear)
    {
        var left = 15;

        string wearString = wear == 1 ? "100%" : string.Format("{0}.{1}%", (int) (wear*100), (int) (wear*1000)%10);
        string repairString = string.Format("{0}.{1}%", (Mathf.CeilToInt(((1 - wear) * 1000)))/ 10, Mathf.CeilToInt(((1 - wear) * 1000)) % 10);

        FontHelper.SetFontSize(FontSize.Pt24);

        var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 5, 400, 400, 100, -1, -1);
        
        var guiStyle = StyleHelper.LabelStyle;
        guiStyle.normal.textColor = ColorHelper.OrangeColor;
        LabelHelper.GuiLabel(rect, LocalizationManager.ToLocalizedString(LocalizationKey.Wear), guiStyle);

        int width = (int)(guiStyle.CalcSize(StyleHelper.GuiContent(LocalizationManager.ToLocalizedString(LocalizationKey.Wear))).x / DeviceMultipliers.SizeMultiplier);

        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + width + 15, 400, 500, 100, -1, -1);

        guiStyle.normal.textColor = Color.white;
        string value = GuiMenuHelper.isAlertRepairShowed ? string.Format("{0} + {1}", wearString, repairString) : wearString;
        LabelHelper.GuiLabel(rect, value, guiStyle);

    }

    private static void DrawRepairProgressBar(float wear)
    {
        var left = 15;

        // Рисуем прогресс бар
        var texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineBack"];
        var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, 430, texture.width, texture.height, -1, -1);
        GUI.DrawTexture(rect, texture);

        var progressBarRepairWidth = texture.width - 4;

        texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineFore"];

        ColorHelper.SetOpacity(0.7f);
        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 2, 432, (int)(progressBarRepairWidth * wear), texture.height, left, 430);
        GUI.DrawTexture(rect, texture);

        if (GuiMenuHelper.isAlertRepairShowed)
        {
            ColorHelper.SetOpacity(1.0f);
            rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 2 + (int)(progressBarRepairWidth * wear), 432, (int)(progressBarRepairWidth * (1 - wear)), texture.height, left, 430);
            GUI.DrawTexture(rect, texture);
        }
        ColorHelper.ResetOpacity();
    }

    private static void DrawRepairButton()
    {
        GuiMenuCommon.Draw.DrawBottomCentralButton(LocalizationManager.ToLocalizedString(LocalizationKey.Repair), GuiMenuHelper.OnRepairClick, 15, 450, 0, 370, Profile.Pilot.Helicopter.NeedToRepair);
    }

    #endregion

    private static void DrawConnectAnimation(int left)
    {
        connectToServerAnimationSign += Time.deltaTime * 0.8f;
        if (connectToServerAnimationSign > 1)
        {
            connectToServerAnimationSign--;
            connectToServerAnimation = connectToServerAnimation <= 6 ? connectToServerAnimation + 1 : 1;
        }

        ColorHelper.SetOpacity(0.8f);
        for (var i = 0; i < connectToServerAnimation; i++)
        {
            float multiplier = DeviceMultipliers.SizeMultiplier;
            int up = (int)(27 * multiplier) - (int)(3 * multiplier);
            int left2 = (int)(left * DeviceMultipliers.SizeMultiplier);

            Rect iconRect = new Rect(left2 + i * ((int)(3 * multiplier) + (int)(4 * multiplier)),
                                  up,
                                  (int)(3 * multiplier),
                                  (int)(3 * multiplier));

            var progressBarForeTexture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineFore"];
            GUI.DrawTexture(iconRect, progressBarForeTexture);
        }

        ColorHelper.ResetOpacity();
    }

    private static int DrawGameCenterTopButtons()
    {        
        int x = 0;
        if (Version.IsIOs || Version.IsAndroid || Version.Device == UnityUtils.Device.WindowsPhone)
        {
            int left = 20;
            int up = 5;

            int pixelWidth = 30;
            
            var icon = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIosGameCenterButton"];
            var iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, up, icon.width, icon.height, 0,  0);
            GUI.DrawTexture(iconRect, icon);
            ButtonHelper.Button(iconRect, OnGameCenterTopClick);

            icon = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIosGameCenterStatistics"];
            iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + icon.width + pixelWidth, up, icon.width, icon.height, 0, 0);
            GUI.DrawTexture(iconRect, icon);
            ButtonHelper.Button(iconRect, OnGameCenterTopStatisticsClick);

            x = left + icon.width*2 + pixelWidth + 10;
        }
        
        return x;
    }

    private static void OnStatisticsDropUpClick()
    {
        HideDropUps();
        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.TopScores, AnimatedProgressMaxTimeInSeconds);
    }

    private static void OnProfileStatisticsClick()
    {
        drawDropUpsProfileStatistics = !drawDropUpsProfileStatistics;
        drawDropUpsLocalOnline = false;
        drawDropUpsSettingsInfo = false;
    }

    private static void OnProfileDropUpClick()
    {
        HideDropUps();
        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Profile, AnimatedProgressMaxTimeInSeconds);
    }

    private static void OnSettingsInfoClick()
    {
        drawDropUpsSettingsInfo = !drawDropUpsSettingsInfo;
        drawDropUpsLocalOnline = false;
        drawDropUpsProfileStatistics = false;
    }

    private static void OnSettingsDropUpClick()
    {
        HideDropUps();
        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Settings, AnimatedProgressMaxTimeInSeconds);
    }

    private static void OnInfoDropUpClick()
    {
        HideDropUps();
        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Info, AnimatedProgressMaxTimeInSeconds);
    }

    private static void OnMultiplayerClick()
    {
        drawDropUpsLocalOnline = !drawDropUpsLocalOnline;
        drawDropUpsProfileStatistics = false;
        drawDropUpsSettingsInfo = false;
        HelicopterModelTypeDataFactory.CleareAllHelicopter();
    }

    /// <summary>
    /// Нажали на локальную игру
    /// </summary>
    private static void OnLocalClick()
    {
        HideDropUps();
        PlayerFactory.LoadTraining(new MissionDescriptionTrainingFreeFly());
        HelicopterModelTypeDataFactory.CleareAllHelicopter();
    }

    /// <summary>
    /// Нажали на онлайн игру
    /// </summary>
    private static void OnOnlineClick()
    {
        HideDropUps();

        if (string.IsNullOrEmpty(NetworkManager.UpdatePath))
        {
            NetworkManager.JoinGame(ServerType.General, null);
        }
        else
        {
            AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.NewVersionAvailable), LocalizationManager.ToLocalizedString(LocalizationKey.UpdateToEnterMultiplayer),
                                    true, OnUpdateClick, null, null, null, false, 0f, false);
        }
        HelicopterModelTypeDataFactory.CleareAllHelicopter();
    }
    private static void OnUpdateClick(object[] objects)
    {
        PlayerProfileHelper.StoreProfile(new object[] { false });
        NetworkManager.OpenUrl(NetworkManager.UpdatePath);
    }

    /// <summary>
    /// Нажали на серверы игроков
    /// </summary>
    private static void OnPersonalServersClick()
    {
        HideDropUps();
        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Multiplayer, AnimatedProgressMaxTimeInSeconds);
        HelicopterModelTypeDataFactory.CleareAllHelicopter();
    }

    /// <summary>
    /// Нажали на миссии
    /// </summary>
    private static void OnMissionsClick()
    {
        HideDropUps();

        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.ChooseMission, AnimatedProgressMaxTimeInSeconds);
        HelicopterModelTypeDataFactory.CleareAllHelicopter();
    }

    private static void OnCreateServerClick()
    {
        HideDropUps();
    }

    private static void OnGameCenterTopClick()
    {
        if (Version.Device == UnityUtils.Device.Android && !Profile.IsUseGooglePlay)
        {
            
            AlertHelper.AddAlert("Google+", LocalizationManager.ToLocalizedString(LocalizationKey.Connect2Google), true,
                                (p) =>
                                {
                                    Profile.IsUseGooglePlay = true;
                                    GooglePlay.Login();
                                });
        }
        else
        {
            GameCenterManager.ShowAchievements(Profile.IsUseGooglePlay);
        }
    }

    private static void OnGameCenterTopStatisticsClick()
    {
        if (Version.Device == UnityUtils.Device.Android && !Profile.IsUseGooglePlay)
        {
            AlertHelper.AddAlert("Google+", LocalizationManager.ToLocalizedString(LocalizationKey.Connect2Google), true,
                                (p) =>
                                {
                                    Profile.IsUseGooglePlay = true;
                                    GooglePlay.Login();
                                });
        }
        else
        {
            GameCenterManager.ShowLeaderboard(Profile.IsUseGooglePlay);
        }
    }
    #region TournamentStatus

    private static Texture GetTournamentStatusIcon()
    {
        switch (GuiMenuTournamentNotification.TournamentStatusToDraw)
        {
            case GuiMenuTournamentNotification.TournamentStatus.Empty:
                return null;
                
            case GuiMenuTournamentNotification.TournamentStatus.New:
                return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuTournamentStatusIconNew"];

            case GuiMenuTournamentNotification.TournamentStatus.CanRegister:
                return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuTournamentStatusIconReg"];

            case GuiMenuTournamentNotification.TournamentStatus.Anounced:
                return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuTournamentStatusIconAnons"];

            case GuiMenuTournamentNotification.TournamentStatus.Playing:
                return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuTournamentStatusIconBegin"];

            case GuiMenuTournamentNotification.TournamentStatus.Finished:
            return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuTournamentStatusIconFinish"];
        }

        return null;
    }

    #endregion

    #region Dialogs state

    private static bool drawDropUpsLocalOnline;

    private static bool isCursorOnDropUpsLocalOnline;
    private static bool isOnlineSelected;
    private static bool isPersonalSelected;
    private static bool isOfflineSelected;

    private static bool drawDropUpsProfileStatistics;
    private static bool isCursorOnDropUpsProfileStatistics;
    private static bool isStatisticsOnProfileSelected;

    private static bool drawDropUpsSettingsInfo;
    private static bool isCursorOnDropUpsSettingsInfo;
    private static bool isInfoSelected;

    private static void HideDropUps()
    {
        MenuKeyboard.CurrentTabButton = MenuKeyboard.TabButtons.Tournament;

        drawDropUpsLocalOnline       = false;
        drawDropUpsProfileStatistics = false;
        drawDropUpsSettingsInfo      = false;
    }
    #endregion

    private static void GetIosNotifications()
    {
    }
}
