/*
 * Draws an immediate-mode menu screen for setting up a new game (player count, match time, gold
 * cost and map) and writes each choice straight into the shared Options. Awake seeds the player
 * count and game name and resets the map strip's scroll. OnGui then redraws everything each frame.
 * Update turns a one-finger horizontal drag inside the map strip into scrolling. The strip's
 * container rect is stored by DrawMapSlider while drawing and read by Update, so touch scrolling
 * only lines up after at least one OnGui pass. Create either builds the server directly or first
 * confirms and deducts the gold cost.
 */
using System;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using Irrelevant.Assets.Scripts.Storage;
using UnityEngine;

public static class GuiMenuNewServer
{
    private const int BoxLeft = 319;

    private const int BoxTop = 53;

    private const int MaxServerNameLength = 15;

    /// <summary>
    /// Wraps the option sliders in DrawBox; BeginSlider and EndSlider must stay paired there before
    /// the map strip is drawn outside it.
    /// </summary>
    private static readonly GuiMenuSlider slider = new GuiMenuSlider();

    private static bool notEnoughMoneyToMinStake;

    private static bool serverNameIsUnderFocus;

    /// <summary>
    /// Shared by GUI.BeginScrollView in DrawMapSlider and by touch dragging in Update;
    /// ResetSliderPosition zeroes it.
    /// </summary>
    private static Vector2 scrollPosition;

    /// <summary>
    /// Rebuilt on every DrawMapSlider call and hit-tested by Update, so it always reflects the last
    /// drawn strip.
    /// </summary>
    private static Rect scroolContainerRect;

    /// <summary>
    /// Captured when a touch begins, together with the next field, so a drag is measured from the
    /// touch start rather than frame to frame.
    /// </summary>
    private static float scrollPositionTouchStart = 0;

    private static float scrollPositionSliderStart = 0;

	public static void Awake()
    {
        // Each time the screen wakes, the current player count is reset to the allowed maximum.
        Options.MaxPlayersWithoutServerCurrent = Options.MaxPlayersWithoutServer;
        // Default name is the pilot's processed name followed by "'s game".
        Options.NewServerName = StringHelper.ProcessString(Profile.Pilot.Name) + "'s game";
        ResetSliderPosition();
    }
    /// <summary>
    /// Only Deathmatch has a label; every other game type yields an empty string.
    /// </summary>
    public static string GetGameTypeString(GameType gameType)
    {
        switch (gameType)
        {
            case GameType.Deathmatch:
                return LocalizationManager.ToLocalizedString(LocalizationKey.DeathMatch);
        }
        return string.Empty;
    }
	public static void Back()
	{
		GuiMenuCommon.Click.OnBackClick(null);
	}
	public static void OnGui()
	{
		var strBack = LocalizationManager.ToLocalizedString(LocalizationKey.Back);
		GuiMenuCommon.Draw.DrawMainTopButton(strBack, Back);

		var strNewServer = LocalizationManager.ToLocalizedString(LocalizationKey.NewServer);
		var subTitle = "<" + LocalizationManager.ToLocalizedString(LocalizationKey.SetOptions).ToLower() + ">";
		GuiMenuCommon.Draw.DrawTitle(strNewServer, subTitle);

		DrawBox();
		DrawLeftButtonsBottom();
	}

    public static void Update()
    {
        int fingerCount = Input.touchCount;
        switch (fingerCount)
        {
            // Only a single finger scrolls; two or more touches are ignored.
            case 1:
                var touch = Input.GetTouch(0);
                if (RectHelper.IsTouchInRect(touch, scroolContainerRect))
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        scrollPositionTouchStart = touch.position.x;
                        scrollPositionSliderStart = scrollPosition.x;
                    }
                    if (touch.phase == TouchPhase.Moved)
                    {
                        // A 20-pixel dead zone keeps taps on map icons from scrolling. Past it,
                        // the whole offset from the start is applied, e.g. touch began at x 500
                        // with scroll 0 and the finger is now at 440, giving scroll 60; dragging
                        // left scrolls right.
                        if (Math.Abs(scrollPositionTouchStart - touch.position.x) > 20)
                        {
                            scrollPosition.x = scrollPositionSliderStart + (scrollPositionTouchStart - touch.position.x);
                        }
                    }
                }
                break;
        }
    }

    #region Draw

	private static void DrawBox()
	{
		// While an alert or controller instruction is showing, the window, sliders and map strip
		// are not drawn, but the top and Create buttons still are.
		if ((!AlertHelper.IsActive) && (!AppleControllerInstruction.IsActive))
		{
			GuiMenuCommon.Draw.DrawMainWindow(LocalizationManager.ToLocalizedString(LocalizationKey.NewServer).ToUpper());
			slider.BeginSlider(
                120, 
                113, 
                GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMainWindow"].width,
				500, 
                Consts.MainWindowLeftNotScaleFrom, 
                Consts.MainWindowTopNotScaleFrom, 
                0, //  mixX
				0, //  miny
				GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMainWindow"].width, //  maxx
				500,
				GuiMenuSliderType.Vertical, 
                ScaleType.ScalePosition, 
                ScaleType.ScalePosition
            );

		    int top = 0;
            // The slider shows and edits the stored value plus one, ranging from 2 to
            // MaxPlayersWithoutServer + 1.
            float players = Options.MaxPlayersWithoutServerCurrent + 1;
            GuiMenuCommon.Draw.DrawSlider(20, top, LocalizationManager.ToLocalizedString(LocalizationKey.Players),
                                          (Options.MaxPlayersWithoutServerCurrent + 1).ToString(), ref players, 2, Options.MaxPlayersWithoutServer + 1, false, false);

		    // Writes back only when the rounded slider value changed, e.g. slider at 3.6 rounds to
		    // 4 and stores 3.
		    if ((Options.MaxPlayersWithoutServerCurrent + 1) != Mathf.RoundToInt(players))
            {
                Options.MaxPlayersWithoutServerCurrent = Mathf.RoundToInt(players) - 1;
            }

            // The game type is forced to Deathmatch on every frame the box is drawn.
            Options.GameType = GameType.Deathmatch;

            float timeSec = Options.GameTime;
            // Splits seconds for display, e.g. 245 gives 4:05.
            int minutes = (int)timeSec / 60;
            int sec = (int)timeSec - minutes * 60;
		    GuiMenuCommon.Draw.DrawSlider(373, top, LocalizationManager.ToLocalizedString(LocalizationKey.Time), 
                minutes + ":" + sec.ToString("D2"), ref timeSec, 180, 600, false, false);

			// Range 180 to 600 seconds, snapped down to 30-second steps, e.g. 257.8 truncates to
			// 257 and then to 240.
			Options.GameTime = (int)timeSec / 30 * 30;

		    float cost = Options.GameCost;
            GuiMenuCommon.Draw.DrawSlider(373, top + 100, LocalizationManager.ToLocalizedString(LocalizationKey.Cost), cost.ToString(), ref cost, 0, 50, false, false);
            // Cost slider runs 0 to 50 and is stored rounded to a whole number.
            Options.GameCost = Mathf.RoundToInt(cost);

            top += 120;
            // The stake is overwritten with 10000 on every frame.
            Options.RoundStake = 10000;
            slider.EndSlider();

			DrawChooseMap();
		}
	}

	/// <summary>
	/// Draws the orange "Map" heading, then the selected map's full name just right of it (measured
	/// heading width plus 5), then the map strip below.
	/// </summary>
	private static void DrawChooseMap()
	{
        int height = 225;

        FontHelper.SetFontSize(FontSize.Pt36);

        var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 150, 63 + height, 500, 100, Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom);

        var strTitle = LocalizationManager.ToLocalizedString(LocalizationKey.Map);
        var styleTitle = StyleHelper.LabelStyle;
        styleTitle.normal.textColor = ColorHelper.OrangeColor;
        LabelHelper.GuiLabel(rect, strTitle, styleTitle);

        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 150 + StyleHelper.GetStringWidth(strTitle, styleTitle) + 5, 63 + height, 500, 100, Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom);

        var strSubtitle = LevelHelper.GetFullNameOfMap(Options.SelectedLevel);
        styleTitle.normal.textColor = ColorHelper.AlmostWhiteColor;
        LabelHelper.GuiLabel(rect, strSubtitle, styleTitle);

        DrawMapSlider(140, 63 + height + 45, true);
	}

    #endregion

    #region Start/Cancel

    private static void DrawLeftButtonsBottom()
    {
        var str = LocalizationManager.ToLocalizedString(LocalizationKey.Create);
        GuiMenuCommon.Draw.DrawRightButtonOnMainWindow(OnCreateClick, null, str, true, false, false, false);
    }

    private static void OnCreateClick(object[] objects)
    {
        // A zero cost creates the server at once; otherwise gold is checked first and the player
        // must confirm.
        if (Options.GameCost > 0)
        {
            if (MoneyHelper.IsEnoughGoldToBuy(Options.GameCost))
            {
                AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.AreYouSure), string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.CostGameMessage), Options.GameCost),
                    true, obj =>
                    {
                        // Gold is taken inside the confirm callback, before the server is created,
                        // so cancelling costs nothing.
                        Profile.Pilot.Gold -= Options.GameCost;
                        GuiMenuCommon.CreateNewServer();
                    }, null, null, null, false, 0, true, false, false, false, true, false);
            }
            else
            {
                GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(true, Options.GameCost);
            }
        }
        else
        {
            GuiMenuCommon.CreateNewServer();
        }
    }
	#endregion

    /// <summary>
    /// Item width depends on the flags: game server 115 wide / 98 narrow, otherwise 140 / 120. The
    /// visible container is five items wide and 260 tall, and ten icons are laid out in two rows of
    /// five.
    /// </summary>
    public static void DrawMapSlider(int left, int top, bool isWide, bool isGameServer = false)
    {
        var itemWidth = isGameServer ? (isWide ? 115 : 98) : (isWide ? 140 : 120);
        int visibleItemsCount = 10;
        scroolContainerRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, itemWidth * 5, 260, Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom);
        var scrollViewRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, 0, itemWidth * 5, 120, 0, 0);

        // Writing the result back keeps any scroll GUI made this frame, alongside the drags
        // applied in Update.
        scrollPosition = GUI.BeginScrollView(scroolContainerRect, scrollPosition, scrollViewRect);

        for (int i = 0; i < visibleItemsCount; i++)
        {
            DrawMapIcon(i, itemWidth, isWide, isGameServer);
        }

        GUI.EndScrollView();
    }
    private static void DrawMapIcon(int index, int itemWidth, bool isWide, bool isGameServer)
    {
        int left = 0;
        int top = 0;
        // Indices 0 to 4 form the top row and 5 to 9 the second, e.g. index 7 at width 140 lands
        // at left 2*140+20 = 300, top 140.
        if (index < 5)
        {
            left = index * itemWidth;
            top = 0;
        }
        else
        {
            left = (index - 5) * itemWidth;
            top = isGameServer ? (itemWidth + 20) : itemWidth;
        }
        left += 20;

        var thisLevel = GetLevelByIndex(index);
        bool isSelectedMap = thisLevel == Options.SelectedLevel;

        // The selected map is drawn fully opaque with an orange name; the others are dimmed to 0.6
        // with an almost-white name.
        ColorHelper.SetOpacity(isSelectedMap ? 1 : 0.6f);
        var texture = LevelHelper.GetSmallTextureOfMap(thisLevel);
        var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, texture.width, texture.height, 0, 0);
        GUI.DrawTexture(rect, texture);
        GuiMenuCommon.Draw.DrawNewIcon(rect, thisLevel.ToString());

        var strButtonTitle = thisLevel.ToString();
        ButtonHelper.Button(rect, OnMapIconClick, new object[] { thisLevel }, null, null, true, false, strButtonTitle);
        var strName = LevelHelper.GetShortNameOfMap(thisLevel);
        // The name label sits 71 below the icon top and is widened by 20 on each side to fit
        // longer names.
        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left - 20, top + 71, texture.width + 40, 50, 0, 0);
        FontHelper.SetFontSize(FontSize.Pt24);
        var style = StyleHelper.LabelStyle;
        style.normal.textColor = isSelectedMap ? ColorHelper.OrangeColor : ColorHelper.AlmostWhiteColor;
        style.alignment = TextAnchor.UpperCenter;
        LabelHelper.GuiLabel(rect, strName, style);
        // Restores opacity so later GUI drawing is not left dimmed.
        ColorHelper.ResetOpacity();
    }
    private static void OnMapIconClick(object[] objects)
    {
        var level = (Level)objects[0];
        Options.SelectedLevel = level;
    }
    /// <summary>
    /// Fixed index-to-level order for the strip; any index outside 0 to 9 falls back to
    /// GreatIndustry.
    /// </summary>
    private static Level GetLevelByIndex(int index)
    {
        var level = Level.GreatIndustry;
        switch (index)
        {
            case 0:
                level = Level.MexicanGulf;
                break;
            case 1:
                level = Level.GreatIndustry;
                break;
            case 2:
                level = Level.LaunchPad;
                break;
            case 3:
                level = Level.GrandCanyon;
                break;
            case 4:
                level = Level.HongKong;
                break;
            case 5:
                level = Level.AirField;
                break;
            case 6:
                level = Level.IceCanyon;
                break;
            case 7:
                level = Level.Hoover;
                break;
            case 8:
                level = Level.LaunchPadNight;
                break;
            case 9:
                level = Level.Islands;
                break;
        }
        return level;
    }
    public static void ResetSliderPosition()
    {
        scrollPosition = new Vector2();
    }
}
