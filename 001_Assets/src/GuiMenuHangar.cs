/*
 * Runs the hangar screen: each GUI pass OnGui draws the title and back button, the top navigation
 * buttons, the repair button, either the helicopter parameter bars or the sticker grid, the row of
 * upgrade-type icons with its pop-up panel, and the arrows for paging through owned helicopters.
 * Update rotates the model by touch, scrolls the sliders and, on desktop or with a game
 * controller, runs the nested MenuKeyboard focus navigation. Every piece of screen state lives in
 * static fields that click handlers flip and the next OnGui reads back. The open upgrade type, the
 * highlighted upgrade tile, the skin panel and the sell confirmation are all held this way. Awake
 * has to run before the first OnGui, because its ResetSkinIcon call fills the skin list that
 * DrawIcons reads, and that list is null until then.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.GuiMenu;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils;
using Assets.Scripts.World.Players.PilotData;
using Assets.Scripts.World.Players.PilotData.Skins;
using Assets.Scripts.World.Players.PilotData.VipStatus;
using Assets.Scripts.World.Players.PilotData.UpgradeBonus;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;
using UnityUtils.Secure;

public static class GuiMenuHangar
{
    private const bool CanBuySkin = true;
    #region Static Fields

    /// <summary>
    /// Top of the sticker grid, in the same unscaled layout units that RectHelper.CreateScaledRect
    /// takes.
    /// </summary>
    private const int FuelTop = 120;
    /// <summary>
    /// True while one of the upgrade-type icons is open. It makes the pointer panel and side panel
    /// draw, enables the value previews on the parameter bars, and hides the helicopter arrows.
    /// </summary>
    private static bool isIconButtonSelected;
    /// <summary>
    /// Set just around a prev/next helicopter switch and cleared right after it. While it is true,
    /// the arrows draw dimmed and take no clicks.
    /// </summary>
    private static bool isPrevNextClicked;
    /// <summary>
    /// Set by the first OnSellClick. While it is true, OnGui only draws the title and raises the
    /// sell confirmation. OnSellClick (on confirm) and OnSellCancelClick clear it.
    /// </summary>
    private static bool isSellButtonPressed;
    /// <summary>
    /// True while the skin panel is open. It swaps the parameter bars for the sticker grid, hides
    /// the repair button and draws the skin drop-ups.
    /// </summary>
    private static bool isSkinIconSelected;

    /// <summary>
    /// Skins offered for the current helicopter model, rebuilt by ResetSkinIcon. A count above one
    /// decides whether the skin icon appears and whether the icon row is laid out for 6 or 5
    /// buttons.
    /// </summary>
    private static List<Skin> possibleSkinListIncludingDefaultSkin;
    /// <summary>
    /// Position of the highlighted skin in possibleSkinListIncludingDefaultSkin. List.IndexOf
    /// yields -1 when the helicopter's selected skin is not in the list.
    /// </summary>
    private static int selectedSkinIndex;
    /// <summary>
    /// Controller-only focus flag. When true, focus sits on the skin drop-ups rather than on the
    /// skin icon, and left/right cycle through skins instead of moving between icons.
    /// </summary>
    private static bool skinFocusOn;

    /// <summary>
    /// Second step of buying a skin. The first tap on an unowned skin selects and previews it and
    /// sets this flag; a further tap on the same skin goes to OnBuySkinClick.
    /// </summary>
    private static bool isBuyingSkin;
    /// <summary>
    /// Sticker last tapped in the grid, or 0 for none. The tapped tile gets bold corners and, when
    /// the pilot lacks that sticker, the buy overlay instead of its icon.
    /// </summary>
    private static int selectedStikerId;
    /// <summary>
    /// Slider for the skin panel. OnSkinIconClick resets it on opening and Update advances it only
    /// while the panel is open.
    /// </summary>
    private static readonly GuiMenuSlider slider = new GuiMenuSlider();
    /// <summary>
    /// Vertical scroller for the two-column sticker grid drawn by DrawStickerPanel.
    /// </summary>
    private static readonly GuiMenuSlider StickerSlider = new GuiMenuSlider();
    private static HelicopterUpgradeType currentHelicopterUpgradeType = HelicopterUpgradeType.Speed;
    /// <summary>
    /// Gold price charged for any sticker. The same value is drawn in DrawMoneyTexture and checked
    /// against Profile.Pilot.Gold in OnBuyStickerClick.
    /// </summary>
    private static SecureInt32 stickerPrice = new SecureInt32(100);

    /// <summary>
    /// Armory item shown as current in the pointer panel. It starts from ArmoryManager.SelectedGun
    /// when the class is first used and is replaced by SelectArmorySlot and
    /// OnSelectArmoryItemClick.
    /// </summary>
    public static ArmoryItem currentArmoryItem = ArmoryManager.SelectedGun;
    public static ArmoryItemType currentArmoryItemType = ArmoryItemType.Gun;
    /// <summary>
    /// True when the upgrade tile of the open pointer panel is highlighted instead of an armory
    /// item. A second tap on that tile then buys the next level, and the bar and damage previews
    /// switch to upgrade values.
    /// </summary>
    private static bool upgradeSelected = false;

    #endregion

    #region Public Methods

    /// <summary>
    /// Prepares the screen each time it is entered. It must precede OnGui so that the skin list
    /// exists.
    /// </summary>
    public static void Awake()
    {
        ProfileHelicopterHelper.GetHelicoptersAvailableForSale();
        // With no helicopters owned there is nothing to show, so the current dialog is switched to
        // the shop.
        if (Profile.Pilot.HelicoptersCount == 0)
        {
            DialogsHelper.CurrentDialog = GameDialog.Shop;
        }

        // Clears the navigation lock, the repair preview on the wear bar and the shop's
        // additional-info view that could be left over from a previous visit.
        isPrevNextClicked = false;
        GuiMenuHelper.isAlertRepairShowed = false;
        GuiMenuShop.IsShowingAdditionalInfo = false;
        ResetSkinIcon();
        MenuKeyboard.Awake();
        // MenuKeyboard.Awake has just set level to 1, so this leaves the icon row closed on entry.
        isIconButtonSelected = MenuKeyboard.level == 3;
    }

    public static void Back()
    {
        // A pre-purchase model is swapped back to the previous helicopter, and the scene rebuilt,
        // before any exit. OnGoToBank, OnImprovementsClick and OnShopClick do the same.
        bool isPrePurchase = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.Helicopter.HelicopterModelType).IsPrePurchase;
        if (isPrePurchase)
        {
            ProfileHelicopterHelper.SelectPrevHelicopter();
            ChangeHelicopter();
        }

        // While additional info is open, Back only closes it and the hangar stays. The
        // pre-purchase swap above has still happened.
        if (GuiMenuShop.IsShowingAdditionalInfo)
        {
            GuiMenuShop.IsShowingAdditionalInfo = false;
            return;
        }

        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.MainMenu, 0F);
        // With the skin panel open the model may carry a previewed skin or sticker, so it is
        // reinitialized before ResetSkinIcon closes the panel.
        if (isSkinIconSelected)
        {
            GuiMenuCommon.Helicopter.InitializeHelicopter();
        }

        ResetSkinIcon();
    }

    public static void OnGui()
    {
        DrawDialogName();
        if (isSellButtonPressed)
        {
            // Refund base is the cost of every upgrade on the current helicopter plus the model's
            // cost. It is scaled by MoneyBackPercentage and truncated, so 2000 + 8000 at a
            // percentage of 0.5 would be shown as 5000.
            int moneyBonusForSell =
                MoneyHelper.GetCostOfAllUpgradesForCurrentPilot() +
                HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.HelicopterModelType).Cost;
            string fullName = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.HelicopterModelType).FullName;
            // Models not bought with gold are refunded in silver, so the amount is formatted with
            // the silver flag.
            bool isSilverMoneyBonus = !HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.HelicopterModelType).IsGold;
            // The alert's confirm button calls OnSellClick while isSellButtonPressed is still
            // true, which performs the sale; cancel calls OnSellCancelClick.
            AlertHelper.AddAlert(
                LocalizationManager.ToLocalizedString(LocalizationKey.AreYouSure),
                LocalizationManager.ToLocalizedString(LocalizationKey.Sell) + " " + fullName + " " + LocalizationManager.ToLocalizedString(LocalizationKey.ForInSell) + " " + MoneyHelper.GetFormattedMoneyString((int) (moneyBonusForSell * MoneyHelper.MoneyBackPercentage), isSilverMoneyBonus) + "?",
                true,
                OnSellClick,
                new object[]
                {
                    Profile.Pilot.HelicopterModelType
                },
                OnSellCancelClick);

            // Nothing else is drawn while the confirmation is pending.
            return;
        }

        // The shop's additional-info view replaces the whole hangar body until Back or the info
        // button closes it.
        if (GuiMenuShop.IsShowingAdditionalInfo)
        {
            GuiMenuShop.ShowAdditionalInfo(Profile.Pilot.HelicopterModelType);
            return;
        }

        GuiMenuCommon.Draw.DrawHelicopterName(Profile.Pilot.HelicopterModelType, 40);
        DrawTopButtons();
        DrawRepairButton();
        GuiMenuShop.DrawInfoButton();
        // The left column shows the parameter bars normally, and the sticker grid once the skin
        // panel is open.
        if (!isSkinIconSelected)
        {
            DrawHelicopterParameters();
        }
        else
        {
            DrawStickerPanel();
        }

        DrawIcons();
        DrawArrows();
    }

    /// <summary>
    /// Lays out stickers two per row, each row 130 units tall, with three rows visible (390 units)
    /// inside StickerSlider.
    /// </summary>
    private static void DrawStickerPanel()
    {
        int screenLeftPosition = 1;
        int screenRightPosition = 230;
        int screenTopPosition = FuelTop;
        int maxRows = 3;
        int itemHeight = 130;
        int height = maxRows * itemHeight;
        float startPosScrollBar = 10;
        float endPosScrollBar = 320;
        // Content height rounds the sticker count up to whole rows, so 5 stickers give (5 + 1) / 2
        // = 3 rows, or 390 units.
        StickerSlider.BeginSlider(
                                    screenLeftPosition, screenTopPosition, screenRightPosition, height, startPosScrollBar, endPosScrollBar, 0, 0, screenRightPosition,
                                    (StickersUtils.StickersCount + 1) / 2 * itemHeight,
                                    GuiMenuSliderType.Vertical, ScaleType.ScalePosition, ScaleType.ScalePosition);

        var stickers = StickersUtils.GetStickersBytesesPrev();
        var index = 0;
        foreach (var stickerPair in stickers)
        {
            int stickerId;
            // Entries whose key is not an integer or whose texture is null are logged and skipped
            // without advancing index, so the grid keeps no gaps.
            if (!int.TryParse(stickerPair.Key, out stickerId) || stickerPair.Value == null)
            {
                Logger.Log(string.Format("Sticker with key {0} NOT PARSE to INT32", stickerPair.Key));
                continue;
            }

            // Two tiles per row: index 3 sits in row 3 / 2 = 1, so its top is 130.
            int top = (index/2) * itemHeight;
            // Only rows that overlap the slider's visible window are drawn; index still advances
            // for hidden ones so later rows keep their place.
            bool isVisible = StickerSlider.IsRectVisibleVerticale(top, itemHeight);
            if (isVisible)
            {
                DrawSticker(index, stickerId, stickerPair.Value, top);
            }

            index++;
        }

        StickerSlider.EndSlider();
        // The scroll bar sits one unit right of the grid (x 232) and is 4 units shorter than the
        // visible area.
        StickerSlider.DrawVerticalScrollBar(screenLeftPosition + screenRightPosition + 1, screenTopPosition, height - 4, startPosScrollBar, endPosScrollBar);
    }

    private static void DrawSticker(int index, int stickerId, Texture icon, int top)
    {
        // Shifting the index by one puts even indexes in the left column and odd ones in the
        // right: index 0 becomes 1, giving left 5, and index 1 becomes 2, giving left 125.
        index++;
        int left = index % 2 == 0 ? 125 : 5;
        // Draw sticker
        Rect buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 1, top+2, 96, 96, 0, 0);
        Rect labelRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 1, top+98, 96, 30, 0, 0);
        // Draw sticker name
        FontHelper.SetFontSize(FontSize.Pt24);
        GUIStyle labelStyle = StyleHelper.LabelStyle;
        labelStyle.normal.textColor = ColorHelper.AlmostWhiteColor;
        //setting some properties
        labelStyle.alignment = TextAnchor.MiddleCenter;
        LabelHelper.GuiLabel(labelRect, StickersUtils.GetNameById(stickerId), labelStyle);

        // The tapped sticker gets the bold corner frame. If the pilot does not own it, the price
        // overlay is drawn in place of its icon and a click buys it; otherwise a click just
        // selects it again.
        if (stickerId == selectedStikerId)
        {
            Texture box = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/StickerCornersBold"];
            Rect boxRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left - 2, top, 102,102, 0, 0);
            GUI.DrawTexture(boxRect, box);   
            if (!SkinHelper.HasPilotSticker(stickerId))
            {
                DrawMoneyTexture(left, top);
                ButtonHelper.Button(buttonRect, OnBuyStickerClick, new object[] {stickerId});
            }
            else
            {
                GUI.DrawTexture(buttonRect, icon);
                ButtonHelper.Button(buttonRect, OnStickerClick, new object[] { stickerId });
            }
        }
        else
        {
            GUI.DrawTexture(buttonRect, icon);
            ButtonHelper.Button(buttonRect, OnStickerClick, new object[] { stickerId });
        }

        // A strip at the foot of the icon marks ownership: the selected-line texture for the
        // sticker fitted to this helicopter, the plain line for other owned stickers, and nothing
        // for unowned ones.
        if (stickerId == Profile.Pilot.Helicopter.StickerId)
        {
            Texture box = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuSkinLineSelectOn"];
            Rect boxRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 1, top + 80, 96, 18, 0, 0);
            GUI.DrawTexture(boxRect, box);
        }
        else if (SkinHelper.HasPilotSticker(stickerId))
        {
            Texture box = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuSkinLineOn"];
            Rect boxRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 1, top + 80, 96, 18, 0, 0);
            GUI.DrawTexture(boxRect, box);
        }

    }

    /// <summary>
    /// Draws the buy overlay inside a sticker tile: the backdrop box, a gold coin at (left + 14,
    /// top + 53), the price in orange to the right of the coin, and the localized "Buy" label near
    /// the top.
    /// </summary>
    private static void DrawMoneyTexture(int leftPos, int top)
    {
        Rect buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, leftPos + 1, top + 2, 96, 96, 0, 0);
        Texture box = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuPromoBoxHeigth"];
        GUI.DrawTexture(buttonRect, box);

        box = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuGoldSmall"];
        buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, leftPos+14, top+ 53, box.width, box.height, 0, 0);
        GUI.DrawTexture(buttonRect, box);

        // The price label starts just past the coin's width and fills the rest of the 96-unit
        // tile, so the price is centred in the space beside the coin.
        buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, leftPos + box.width + 1, top + 20, 96-box.width, 96, 0, 0);

        GUIStyle newStyle = StyleHelper.LabelStyle;
        newStyle.normal.textColor = ColorHelper.LightOrangeColor;
        newStyle.alignment = TextAnchor.MiddleCenter;
        LabelHelper.GuiLabel(buttonRect, stickerPrice.Value.ToString(), newStyle);

        newStyle.normal.textColor = ColorHelper.AlmostWhiteColor;
        buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, leftPos + 1, top + 17, 96, 33, 0, 0);
        LabelHelper.GuiLabel(buttonRect, LocalizationManager.ToLocalizedString(LocalizationKey.Buy), newStyle);
    }

    /// <summary>
    /// Only wired to unowned stickers. On enough gold it charges stickerPrice, records the sticker
    /// as owned and fits it to the current helicopter in one step.
    /// </summary>
    private static void OnBuyStickerClick(object[] objects)
    {
        if (Profile.Pilot.Gold >= stickerPrice.Value)
        {
            Profile.Pilot.Gold = Profile.Pilot.Gold - stickerPrice.Value;
            int stickerId = (int)objects[0];
            Profile.Pilot.StickersId.Add(stickerId);
            Profile.Pilot.Helicopter.StickerId = stickerId;
        }
        else
        {
            // The leading true marks the shortfall as gold, the same flag that the other callers
            // pass as isGold or isLevel3.
            GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(new object[] { true, stickerPrice.Value });
        }
    }

    /// <summary>
    /// Previews any tapped sticker id above 0 on the model and highlights it, but fits it to the
    /// helicopter only if the pilot owns it. An unowned sticker therefore stays a preview with a
    /// buy overlay until it is bought.
    /// </summary>
    private static void OnStickerClick(object[] objects)
    {
        int stickerId = (int) objects[0];
        if (stickerId > 0)
        {
            GuiMenuCommon.Helicopter.ChangeSticker(stickerId);
            selectedStikerId = stickerId;
            if(SkinHelper.HasPilotSticker(stickerId))
            {
                Profile.Pilot.Helicopter.StickerId = stickerId;
            }
        }
    }
    public static void Update()
    {
        // Touch rotation runs on every frame, even while additional info or an alert is shown.
        GuiMenuCommon.RotateHelicopterTouch.UpdateTouchForRotation();
        if (isSkinIconSelected)
        {
            slider.Update();
            StickerSlider.Update();
        }

        // Keyboard and controller navigation is suspended while additional info is open, and runs
        // only off mobile or when an Apple controller or a known joystick is present.
        if (GuiMenuShop.IsShowingAdditionalInfo)
        {
            GuiMenuShop.Update();
        }
        else if (!Version.IsMobileOs || GameControllerApple.IsConnected || JoystickGameController.IsHasKnowPads)
        {
            MenuKeyboard.Update();
        }
    }

    /// <summary>
    /// Отрисовка бустов
    /// </summary>
    private static void DrawBoostsIcons()
    {
        // Stacks the six bonus icons down a column. The loop casts indexes 0 to 5 straight to
        // UpgradeBonus.
        int top = 60;
        int screenRightPosition = 620;
        for (int bonusIndex = 0; bonusIndex < 6; bonusIndex++)
        {
            var upgradeBonus = (UpgradeBonus)bonusIndex;
            bool isInstall = UpgradeBonusHelper.IsUpgradeBonusInstalled(upgradeBonus); 
            Texture icon = UpgradeBonusHelper.GetIconForUpgradeBonus(upgradeBonus);
            int HEIGHT = icon.height;
            // HEIGHT is the icon's own height, so koef is 1 and each icon is drawn at its natural
            // size less 15 units each way.
            float koef = (float)icon.height / (float)HEIGHT;
            // Top advances before drawing, so the first icon already starts one icon height plus 2
            // below 60, and a further 20 lower in the rect.
            top = top + HEIGHT + 2;   //СДВИГ ИКОНОК   
            var kafeHeight = HEIGHT;
            var kafeWidth = (int)(icon.width / koef);
            // Centres the icon in a 620-unit span, then applies a small per-bonus horizontal nudge
            // from the switch below.
            int needScroll = (screenRightPosition - kafeWidth) / 2;
            int needAdditional = 0;
            switch (upgradeBonus)
            {
                case UpgradeBonus.Xp: needAdditional = 7; break;
                case UpgradeBonus.Repair: needAdditional = 1; break;
                case UpgradeBonus.Shield: needAdditional = -5; break;
                case UpgradeBonus.Gesture: needAdditional = -2; break;
                case UpgradeBonus.Silver: needAdditional = 1; break;
                case UpgradeBonus.Radar: needAdditional = -4; break;
            }
           
            Rect buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenRightPosition + 2 + needScroll + needAdditional, top + 20
                                                          , kafeWidth-15, kafeHeight-15, -1, 514);
    
            // Bonuses that are not installed are drawn red at 60% opacity. Colour and opacity are
            // reset after every icon so later GUI draws are not tinted.
            if (isInstall == false)
            {
                ColorHelper.SetGuiColor(Color.red, 1F);
                ColorHelper.SetOpacity(0.6F);
            }
            GUI.DrawTexture(buttonRect, icon);
            ColorHelper.ResetOpacity();
            ColorHelper.ResetColor();
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Called after any change of current helicopter: closes the icon panel and skin panel,
    /// rebuilds the skin list for the new model, reloads the model and releases memory.
    /// </summary>
    private static void ChangeHelicopter()
    {
        isIconButtonSelected = false;
        ResetSkinIcon();
        GuiMenuCommon.Helicopter.InitializeHelicopter();
        CommonGameObject.Instance.FreeMemory();
    }

    private static void DrawArrows()
    {
        // The arrows give way to the pointer panel while an icon is open, and have no purpose with
        // one helicopter or none.
        if (isIconButtonSelected || Profile.Pilot.HelicoptersCount <= 1)
        {
            return;
        }

        bool isFirstInList = ProfileHelicopterHelper.IsHelicopterFirstInCollection;
        bool isLastInList = ProfileHelicopterHelper.IsHelicopterLastInCollection;

        float opacity = 0.3F;
        //---Рисуем стрелочку влево
        int arrowTop = 250;
        int arrowLeft = 280;
        int arrowRight = 900;
        Texture tex = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuLeftArrow"];
        Rect buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, arrowLeft, arrowTop, tex.width, tex.height, -1, 514);
        // An arrow at the end of the list, or during a switch, is drawn at 30% opacity and gets no
        // button.
        ColorHelper.SetOpacity((isFirstInList || isPrevNextClicked)
                                   ? opacity
                                   : 1);
        GUI.DrawTexture(buttonRect, tex);
        ColorHelper.SetOpacity(1);

        if (!isFirstInList && !isPrevNextClicked)
        {
            // An empty-caption GUI.Button over the arrow texture catches the click.
            if (GUI.Button(buttonRect, string.Empty))
            {
                isPrevNextClicked = true;
                SelectPrevHelicopterModel();
                GuiMenuCommon.Audio.OnClick();
                isPrevNextClicked = false;
                // Moves keyboard focus to the helicopter row, so controller users continue from
                // the arrows they just clicked.
                MenuKeyboard.level = 2;
            }
        }

        //---Рисуем стрелочку вправо
        tex = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRightArrow"];
        buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, arrowRight, arrowTop, tex.width, tex.height, -1, 514);
        ColorHelper.SetOpacity((isLastInList || isPrevNextClicked)
                                   ? opacity
                                   : 1);
        GUI.DrawTexture(buttonRect, tex);
        ColorHelper.SetOpacity(1);

        if (!isLastInList && !isPrevNextClicked)
        {
            if (GUI.Button(buttonRect, string.Empty))
            {
                isPrevNextClicked = true;
                SelectNextHelicopterModel();
                GuiMenuCommon.Audio.OnClick();
                isPrevNextClicked = false;
                MenuKeyboard.level = 2;
            }
        }
    }

    /// <summary>
    /// One bar sums the three weapons weighted 6, 2 and 1. Bullet 10, rocket 30 and missile 50 give
    /// 60 + 60 + 50 = 170, drawn as a fraction of the same sum over the maximum values, with the
    /// preview from GetAdditionalDamageValue added on top.
    /// </summary>
    private static void DrawDamageParameter(int index, bool needSetFontSize)
    {
        GuiMenuCommon.Draw.DrawHelicopterParameter(
                                                    index,
                                                    LocalizationManager.ToLocalizedString(LocalizationKey.Damage),
                                                    string.Empty,
                                                    (float) GetDamageValue()/GetMaxDamageValue(),
                                                    (float) GetAdditionalDamageValue()/GetMaxDamageValue(),
                                                    null,
                                                    true,
                                                    GetDamageString(HelicopterUpgradeType.Bullet),
                                                    GetDamageString(HelicopterUpgradeType.Rocket),
                                                    GetDamageString(HelicopterUpgradeType.AutoAimingRocket),
                                                    true,
                                                    false, needSetFontSize);
    }

    private static void DrawDialogName()
    {
        string titleButton = LocalizationManager.ToLocalizedString(LocalizationKey.Back);
        // The top button's action is Back, so it runs the same pre-purchase and info-panel
        // handling.
        GuiMenuCommon.Draw.DrawMainTopButton(titleButton, Back, true);

        string diologName = LocalizationManager.ToLocalizedString(LocalizationKey.Hangar);
        string additional = "<" + LocalizationManager.ToLocalizedString(LocalizationKey.SelectHelicopter) + ">";
        GuiMenuCommon.Draw.DrawTitle(diologName, additional);
    }

    /// <summary>
    /// Only Speed and Strength get bars of their own, both scaled by wear. Damage, ammo and wear
    /// rows follow in fixed order after them.
    /// </summary>
    private static void DrawHelicopterParameters()
    {
        var wear = Profile.Pilot.Helicopter.Wear;

        int index = 0;
        FontHelper.SetFontSize(FontSize.Pt24);
        HelicopterUpgradeType[] values = EnumHelper.GetValues<HelicopterUpgradeType>();
        foreach (var helicopterUpgradeType in values)
        {
            float multiplierDependsOnWear = 1;
            bool multiplyDependsOnWear = false;
            bool WearDependsOnWear = false;
            if(helicopterUpgradeType == HelicopterUpgradeType.Speed || helicopterUpgradeType == HelicopterUpgradeType.Strength)
            {
                multiplyDependsOnWear = true;
                WearDependsOnWear = true;
            }

            // Both flags are set together, so every upgrade type other than Speed and Strength is
            // skipped here and does not consume a row index.
            if (WearDependsOnWear == true)
            {
                if (multiplyDependsOnWear)
                {
                    multiplierDependsOnWear = wear;
                }

                var upgradeLevel = UpgradeHelper.GetUpgradeLevel(helicopterUpgradeType);
                int value = UpgradeHelper.GetParameterValueForCurrentHelicopter(helicopterUpgradeType); //ВТОРОЕ ЧИСЛО
                int maxValue = UpgradeHelper.GetParameterMaxValue(helicopterUpgradeType);
                int addValue = 0;
                // The upgrade preview appears only for the open icon's type, only while its
                // upgrade tile is highlighted, and not once Level3 is reached.
                if (upgradeLevel != HelicopterUpgradeLevel.Level3 && currentHelicopterUpgradeType == helicopterUpgradeType && isIconButtonSelected && upgradeSelected)
                {
                    addValue = UpgradeHelper.GetParameterAdditionlaValue(helicopterUpgradeType);
                }

                // The repair preview overrides the upgrade preview. For value 80 at wear 0.75, the
                // bar shows 60 with 20 to be restored (the ceiling of 80 × 0.25).
                if (GuiMenuHelper.isAlertRepairShowed && multiplyDependsOnWear)
                {
                    addValue = Mathf.CeilToInt(value * (1 - multiplierDependsOnWear));
                }
                else
                {
                    // Without a repair preview, the upgrade gain is scaled by the same wear: a
                    // gain of 10 at wear 0.75 is shown as 7.
                    addValue = (int)(addValue * multiplierDependsOnWear);
                }

                value = (int)(value * multiplierDependsOnWear);
                GuiMenuCommon.Draw.DrawHelicopterParameter(
                                                            index,
                                                            UpgradeHelper.GetNameForUpgradeTypeParameter(helicopterUpgradeType),
                                                            value.ToString(),
                                                            (float) value/maxValue,
                                                            (float) addValue/maxValue,
                                                            addValue.ToString(),
                                                            false, null, null, null, true, false,
                                                            true);
                index += 1;
            }
        }

        // After the loop index is 2 when both Speed and Strength exist, so damage takes row 2 and
        // ammo row 3.
        var data = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.HelicopterModelType);
        DrawDamageParameter(index, false); // урон
        index += 1;
        // The ammo row text lists bullets/rockets/auto-aiming rockets, but its bar only compares
        // rocket capacity with the largest rocket capacity of any helicopter.
        var stringValue = string.Format("{0}/{1}/{2}", data.MaxBulletCount, data.MaxRocketCount, data.MaxAutoAimingRocketCount);
        GuiMenuCommon.Draw.DrawHelicopterParameter(
                                                    index,
                                                    LocalizationManager.ToLocalizedString(LocalizationKey.BulletsRocketsAutoLocks),
                                                    stringValue,
                                                    (float) data.MaxRocketCount/ProfileHelicopterHelper.MaxRocketCountOfAllHelicopter,
                                                    0,
                                                    null,
                                                    true,
                                                    data.MaxBulletCount.ToString(),
                                                    data.MaxRocketCount.ToString(),
                                                    data.MaxAutoAimingRocketCount.ToString(),
                                                    true,
                                                    false);

        // Wear is shown with one truncated decimal, so 0.873 reads "87.3%". Exactly 1 is
        // special-cased as "100%".
        string wearString = wear == 1
                                ? "100%"
                                : string.Format("{0}.{1}%", (int) (wear*100), (int) (wear*1000)%10);
        // Uses index + 1 because index was not advanced after the ammo row. With the repair alert
        // up, the restorable share is rounded up, so wear 0.873 shows "12.7%".
        GuiMenuCommon.Draw.DrawHelicopterParameter(
                                                    index + 1,
                                                    LocalizationManager.ToLocalizedString(LocalizationKey.Wear),
                                                    wearString,
                                                    wear,
                                                    GuiMenuHelper.isAlertRepairShowed
                                                        ? 1F - wear
                                                        : 0,
                                                    GuiMenuHelper.isAlertRepairShowed
                                                        ? string.Format("{0}.{1}%", Mathf.CeilToInt((1 - wear)*1000)/10, Mathf.CeilToInt((1 - wear)*1000)%10)
                                                        : null);
    }

    private static void DrawIcons()
    {
        DrawArmoryMenuPanel();

        // The skin icon only appears when the model offers a choice beyond a single skin.
        if (possibleSkinListIncludingDefaultSkin.Count > 1)
        {
            DrawSkinIcon();
        }
    }

    private static void DrawArmoryMenuPanel()
    {
        // Tells each icon how many siblings share the row (6 with the skin icon, 5 without) so the
        // row is laid out for that count. Each icon's slot is its enum value.
        int count = possibleSkinListIncludingDefaultSkin.Count > 1 ? 6 : 5;
        foreach (HelicopterUpgradeType helicopterUpgradeType in EnumHelper.GetValues<HelicopterUpgradeType>())
        {
            //Иконочки вертикальные с шестеренками
            GuiMenuCommon.Draw.DrawIcon(
                                        ArmoryManager.GetImageForUpgradeType(helicopterUpgradeType),
                                        UpgradeHelper.GetNameForUpgradeType(helicopterUpgradeType),
                                        SelectUpgradeType,
                                        new object[] { helicopterUpgradeType },
                                        (int)helicopterUpgradeType,
                                        count,
                                        currentHelicopterUpgradeType == helicopterUpgradeType && isIconButtonSelected,
                                        false,
                                        true,
                                        1F, false, 0, false, true,
                                        UpgradeHelper.GetNumberOfStarsForUpgradeLevel(UpgradeHelper.GetUpgradeLevel(helicopterUpgradeType)));
            // Non-default items carry an owned-count overlay on their icon.
            if (!ArmoryManager.IsDefaultItem(helicopterUpgradeType))
            {
                int itemCount = ArmoryManager.GetCountForUpgradeType(helicopterUpgradeType);
                GuiMenuCommon.Draw.DrawStringOnIcon(
                                                    itemCount.ToString(),
                                                    null,
                                                    SelectUpgradeType,
                                                    new object[] { helicopterUpgradeType },
                                                    (int)helicopterUpgradeType,
                                                    count,
                                                    currentHelicopterUpgradeType == helicopterUpgradeType && isIconButtonSelected, false,
                                                    true, 1F, true, 80, false, false, true);
            }

            // Only the open type gets its pointer panel and side panel, both aimed at the level
            // after the current one.
            if (helicopterUpgradeType == currentHelicopterUpgradeType
                && isIconButtonSelected)
            {
                HelicopterUpgradeLevel level = UpgradeHelper.GetNextUpgradeLevel(UpgradeHelper.GetUpgradeLevel(helicopterUpgradeType));
                DrawPointer(level);
                DrawSidePanel(level);
            }
        }
    }

    private static void DrawPointer(HelicopterUpgradeLevel helicopterUpgradeLevelToBuy)
    {
        // With no level left to buy, the upgrade tile is left out and upgradeSelected is forced
        // off, so highlights fall back to the armory items.
        bool needBuy = helicopterUpgradeLevelToBuy != HelicopterUpgradeLevel.WithoutUpgrade;
        if (!needBuy)
        {
            upgradeSelected = false;
        }

        int currentOffset = needBuy ? 1 : 0;
        Texture box = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeLabelBox"];
        // Tile count includes the upgrade tile. The width gives 130 per tile plus 18-unit gaps on
        // both ends, so 4 tiles need 520 + 90 = 610, capped at 960.
        int itemsCount = ArmoryManager.GetItemsForType(currentArmoryItemType, true).Count + currentOffset;
        int width = 130*itemsCount + 18*(itemsCount + 1);
        int max = 960;
        width = width > max
                    ? max
                    : width;

        // When the tiles do not fill a full row, the panel slides right toward the open icon. For
        // type index 4 with 4 of 7 tiles, pagesOffset is 1 and left becomes 20 + 148 = 168.
        int itemsTotal = 6 + currentOffset;
        int pagesOffset = itemsCount >= itemsTotal
                              ? 0
                              : (int) currentHelicopterUpgradeType + itemsCount - itemsTotal;

        int left = 20 + (pagesOffset > 0 ? pagesOffset : 0)*(130 + 18);
        Rect box1Rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, 380, width, box.height + 75, 480, 408);

        Texture pointer = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeLabelPointer"];
        // The pointer sits under the open icon, 163 units per icon slot plus 50.
        Rect pointerRect = RectHelper.CreateScaledRect(
                                                        ScaleType.ScalePosition,
                                                        (6 + 157)*(int) currentHelicopterUpgradeType + 50,
                                                        454 + box.height - 2, pointer.width,
                                                        pointer.height,
                                                        (6 + 157)*(int) currentHelicopterUpgradeType,
                                                        408);

        // Steps the panel right one tile width at a time until its right edge reaches the
        // pointer's right edge, so the pointer never hangs outside the box.
        while (left + box1Rect.width < pointerRect.x + pointerRect.width)
        {
            left += 130 + 18;
        }

        box1Rect.x = left;
        GUI.DrawTexture(box1Rect, box);
        GUI.DrawTexture(pointerRect, pointer);

        int screenLeftOffset = left + 9;
        int drew = 0;
        int horizontalDistance = 18;
        Rect buttonRect;
        if (needBuy)
        {
            bool isLevel3 = helicopterUpgradeLevelToBuy == HelicopterUpgradeLevel.Level3;
            bool levelDirty = true;
            Texture boxIcon = upgradeSelected
                                  ? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuCornersBold"]
                                  : CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuCorners"];
            Rect iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 388, 134, 76, 480, 408);
            // Recomputes the gap so that the tiles spread evenly across the box width, less an
            // 18-unit margin.
            horizontalDistance = Mathf.RoundToInt((box1Rect.width - horizontalDistance - itemsCount*iconRect.width)/(itemsCount - 1));
            iconRect.x = left - 2 + 9;
            GUI.DrawTexture(iconRect, boxIcon);

            // The first tap highlights the upgrade tile and a second tap buys, through
            // OnUpgradeClick.
            ButtonHelper.FullScreenButton(iconRect, OnUpgradeClick, new object[] { currentHelicopterUpgradeType, helicopterUpgradeLevelToBuy });

            buttonRect = RectHelper.CreateScaledRect(
                                             ScaleType.ScalePosition,
                                             screenLeftOffset,
                                             465,
                                             Mathf.RoundToInt(iconRect.width + horizontalDistance),
                                             29,
                                             480,
                                             408);
            buttonRect.x = left - (buttonRect.width - iconRect.width)/2 + 9;
            FontHelper.SetFontSize(FontSize.Pt24);
            GUIStyle styleForUpgrade = StyleHelper.LabelStyle;
            styleForUpgrade.normal.textColor = upgradeSelected
                                                   ? ColorHelper.AlmostWhiteColor
                                                   : ColorHelper.GreyColor;
            styleForUpgrade.alignment = TextAnchor.MiddleCenter;
            //Надпись APGRADE
            LabelHelper.GuiLabel(buttonRect, LocalizationManager.ToLocalizedString(LocalizationKey.UpgradeHelicopter).ToUpper(),
                                 styleForUpgrade);

            FontHelper.SetFontSize(FontSize.Pt24);
            string value = MoneyHelper.GetFormattedMoneyString(
                                                        MoneyHelper.GetCostOfUpgrade(
                                                                                    Profile.Pilot
                                                                                            .HelicopterModelType,
                                                                                    currentHelicopterUpgradeType,
                                                                                    helicopterUpgradeLevelToBuy));
            styleForUpgrade.alignment = TextAnchor.MiddleLeft;
            int valueWidth = StyleHelper.GetStringWidth(value, styleForUpgrade);
            // Level3 upgrades are priced in gold and earlier levels in silver, matching the purse
            // that OnBuyArmoryItemClick checks.
            Texture currency = isLevel3
                                   ? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuGoldSmall"]
                                   : CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuSilverSmall"];
            int currencyOffset = 5;
            int everythingWidth = valueWidth + currency.width + currencyOffset;
            // levelDirty is fixed true here, so the price drops to offset 35 when the tile is
            // highlighted, leaving room for the "BUY" label, and sits at 20 otherwise.
            int picOffset = levelDirty
                                ? upgradeSelected
                                      ? 35
                                      : 20
                                : 20;
            //Надпись - количество денег за улучшение на иконке улучшение
            buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 390 + picOffset, 130, 100, 480, 408);
            buttonRect.x = left;
            // Price and coin are centred together in the 130-unit tile. For text 60 and coin 20
            // wide, the total is 85, the text starts at 22 + 25 = 47, and the coin goes 5 units
            // left of it at 22.
            buttonRect.x += (130 - everythingWidth)/2 + currency.width + currencyOffset;
            float x = buttonRect.x;
            if (levelDirty)
            {
                styleForUpgrade.normal.textColor = isLevel3
                                                       ? ColorHelper.OrangeColor
                                                       : ColorHelper.LightGreyColor;
            }
            else
            {
                styleForUpgrade.normal.textColor = ColorHelper.DarkGreyColor;
            }

            LabelHelper.GuiLabel(buttonRect, value, styleForUpgrade);

            buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 390 + picOffset, currency.width, currency.height, 480, 408);
            buttonRect.x = x - buttonRect.width - currencyOffset;
            GUI.DrawTexture(buttonRect, currency);

            if (upgradeSelected && levelDirty)
            {
                buttonRect = RectHelper.CreateScaledRect(
                                                 ScaleType.ScalePosition,
                                                 screenLeftOffset,
                                                 402,
                                                 130,
                                                 29,
                                                 480,
                                                 408);
                buttonRect.x = left + 9;
                FontHelper.SetFontSize(FontSize.Pt24);
                styleForUpgrade.alignment = TextAnchor.MiddleCenter;
                styleForUpgrade.normal.textColor = isLevel3
                                                       ? ColorHelper.OrangeColor
                                                       : ColorHelper.LightGreyColor;
                //Надпись Buy если тапнуть на улучшение
                LabelHelper.GuiLabel(buttonRect, LocalizationManager.ToLocalizedString(LocalizationKey.Buy).ToUpper(), styleForUpgrade);
            }

            screenLeftOffset += Mathf.RoundToInt(horizontalDistance + iconRect.width);
            drew++;
        }

        // Armory tiles follow the upgrade tile. Each is offset by drew whole steps of gap plus
        // tile width, so the upgrade tile, when present, takes the first step.
        foreach (ArmoryItemBase armoryItem in ArmoryManager.GetItemsForType(currentArmoryItemType, true))
        {
            // An item counts as active only while the upgrade tile is not highlighted, so at most
            // one tile in the panel looks selected.
            bool isActiveItem = !upgradeSelected && armoryItem.ArmoryItem == currentArmoryItem;

            //Иконка оружия на вертолете справа
            Texture icon = armoryItem.ItemIcon;

            Texture boxIcon = isActiveItem
                                  ? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuCornersBold"]
                                  : CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuCorners"];
            float opacity = 1;
            //Менял прозрачность иконок меню
            ColorHelper.SetOpacity(opacity);
            GUIStyle labelStyle = StyleHelper.LabelStyle;
            Rect iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 388, 134, 76, 480, 408);
            float diffLeft = 9 + (horizontalDistance + iconRect.width)*drew;
            iconRect.x = left - 2 + diffLeft;
            // An active non-default item shows its buy panel in place of its icon: a "BUY" label,
            // the price with any VIP discount appended as " -N%", a currency coin, and the pack
            // size.
            if (isActiveItem && !ArmoryManager.IsDefaultItem(armoryItem.ArmoryItem))
            {
                //Иконка покупки улучшения и средств рядом (Стрелка в разные стороны вверх и вниз).
                bool levelDirty = true;

                //Надпись Buy если тапнуть на улучшение
                buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 390, 130, 29, 480, 408);
                buttonRect.x = left + diffLeft;
                FontHelper.SetFontSize(FontSize.Pt24);
                labelStyle.alignment = TextAnchor.MiddleCenter;
                if (levelDirty)
                {
                    labelStyle.normal.textColor = armoryItem.IsGold
                                                      ? ColorHelper.OrangeColor
                                                      : ColorHelper.LightGreyColor;
                }
                else
                {
                    labelStyle.normal.textColor = ColorHelper.DarkGreyColor;
                }

                if (levelDirty)
                {
                    LabelHelper.GuiLabel(buttonRect, LocalizationManager.ToLocalizedString(LocalizationKey.Buy).ToUpper(), labelStyle);
                }

                FontHelper.SetFontSize(FontSize.Pt24);
                string value = MoneyHelper.GetFormattedMoneyString(armoryItem.Price.Value) +
                               (VipStatusHelper.ArmoryDiscountInPercentages > 0
                                    ? string.Format(" -{0}%", VipStatusHelper.ArmoryDiscountInPercentages)
                                    : string.Empty);
                labelStyle.alignment = TextAnchor.MiddleLeft;
                int valueWidth = StyleHelper.GetStringWidth(value, labelStyle);
                Texture currency = armoryItem.IsGold
                                       ? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuGoldSmall"]
                                       : CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuSilverSmall"];
                int currencyOffset = 5;
                int everythingWidth = valueWidth + currency.width + currencyOffset;
                int picOffset = levelDirty
                                    ? upgradeSelected
                                          ? 35
                                          : 20
                                    : 20;
                //Надпись - количество денег за улучшение на иконке улучшение
                buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 390 + picOffset, 130, 100, 480, 408); 
                buttonRect.x = left + diffLeft;
                buttonRect.x += (130 - everythingWidth)/2 + currency.width + currencyOffset;
                LabelHelper.GuiLabel(buttonRect, value, labelStyle);

                buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 390 + picOffset, currency.width, currency.height, 480, 408);
                buttonRect.x = left + diffLeft;
                buttonRect.x += (130 - everythingWidth)/2;
                GUI.DrawTexture(buttonRect, currency);

                buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 438, 130, 29, 480, 408);
                buttonRect.x = left + diffLeft;
                FontHelper.SetFontSize(FontSize.Pt24);
                labelStyle.alignment = TextAnchor.MiddleCenter;
                if (levelDirty)
                {
                    labelStyle.normal.textColor = ColorHelper.AlmostWhiteColor;
                }
                else
                {
                    labelStyle.normal.textColor = ColorHelper.DarkGreyColor;
                }

                // Pack size is read for currentArmoryItem, which is this item whenever
                // isActiveItem holds.
                string x = "x" + (ArmoryManager.GetPackSize(currentArmoryItem)).ToString();
                LabelHelper.GuiLabel(buttonRect, x, labelStyle);
            }
            else
            {
                // Any other tile shows its icon centred in the tile and within a 72-unit band
                // starting at 390, cropped to fit.
                buttonRect = RectHelper.CreateScaledRect(
                                                 ScaleType.ScalePosition,
                                                 screenLeftOffset,
                                                 390 + (72 - icon.height)/2,
                                                 icon.width,
                                                 icon.height,
                                                 480,
                                                 408);
                buttonRect.x = left + diffLeft;
                buttonRect.x = buttonRect.x + (iconRect.width - buttonRect.width)/2;
                GUI.DrawTexture(buttonRect, icon, ScaleMode.ScaleAndCrop);
            }

            GUI.DrawTexture(iconRect, boxIcon);
            //Кнопки на иконках с FullScreenButton
            ButtonHelper.FullScreenButton(iconRect, OnSelectArmoryItemClick, new object[] { armoryItem.ArmoryItem, armoryItem.ArmoryItemType });
			//Иконки нарисованые на вертолете
			buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 465, Mathf.RoundToInt(iconRect.width + horizontalDistance), 29, 480, 408);
            buttonRect.x = left - (buttonRect.width - iconRect.width)/2 + diffLeft;
            FontHelper.SetFontSize(FontSize.Pt18);
            labelStyle = StyleHelper.LabelStyle;
            labelStyle.normal.textColor = !upgradeSelected && armoryItem.ArmoryItem == currentArmoryItem
                                              ? ColorHelper.AlmostWhiteColor
                                              : ColorHelper.GreyColor;
            labelStyle.alignment = TextAnchor.MiddleCenter;
            LabelHelper.GuiLabel(buttonRect, armoryItem.NameShort.ToUpper(), labelStyle);

            // Owned non-default items that are not active show how many are held, in the tile's
            // top-left corner.
            if (!ArmoryManager.IsDefaultItem(armoryItem.ArmoryItem) && !isActiveItem && ArmoryManager.GetCount(armoryItem.ArmoryItem) > 0)
            {
                buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 390, 43, 29, 480, 408);
                buttonRect.x = left + diffLeft;
                FontHelper.SetFontSize(FontSize.Pt24);
                labelStyle = StyleHelper.LabelStyle;
                labelStyle.normal.textColor = ColorHelper.AlmostWhiteColor;
                labelStyle.alignment = TextAnchor.MiddleCenter;
                LabelHelper.GuiLabel(buttonRect, armoryItem.CountPurchased.ToString(), labelStyle);
            }

            screenLeftOffset += Mathf.RoundToInt(horizontalDistance + iconRect.width);
            drew++;
        }
    }

	/// <summary>
	/// Alternative layout of the pointer panel using drop-up button textures. Tiles are placed edge
	/// to edge and sized from their textures, positioned around a centre from GetLeftForIcon.
	/// </summary>
	private static void DrawPointerNew(HelicopterUpgradeLevel helicopterUpgradeLevelToBuy)
	{
		bool needBuy = helicopterUpgradeLevelToBuy != HelicopterUpgradeLevel.WithoutUpgrade;
		if (!needBuy)
		{
			upgradeSelected = false;
		}

		int currentOffset = needBuy ? 1 : 0;
		Texture box = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeLabelBox"];
		int itemsCount = ArmoryManager.GetItemsForType(currentArmoryItemType, true).Count + currentOffset;
		int width = 130 * itemsCount + 18 * (itemsCount + 1);
		// Caps the panel at the screen width less 36 instead of a fixed width.
		int max = Screen.width - 36;
		width = width > max
					? max
					: width;

		int itemsTotal = 6 + currentOffset;
		int pagesOffset = itemsCount >= itemsTotal
							  ? 0
							  : (int)currentHelicopterUpgradeType + itemsCount - itemsTotal;

		int left = 10 + (pagesOffset > 0 ? pagesOffset : 0) * (130 + 18);
		Rect box1Rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, 363, width, box.height + 92, 480, 408);

		Texture pointer = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeLabelPointer"];
		Rect pointerRect = RectHelper.CreateScaledRect(
														ScaleType.ScalePosition,
														(6 + 157) * (int)currentHelicopterUpgradeType + 50,
														454 + box.height - 2, pointer.width,
														pointer.height,
														(6 + 157) * (int)currentHelicopterUpgradeType,
														408);

		while (left + box1Rect.width < pointerRect.x + pointerRect.width)
		{
			left += 130 + 18;
		}

		box1Rect.x = left;

		int screenLeftOffset = left;
		int drew = 0;
		// A zero gap makes tiles abut: each one starts where the previous tile's width ends.
		int horizontalDistance = 0;
		int center = GuiMenuCommon.Draw.GetLeftForIcon(6, (pagesOffset > 0 ? pagesOffset : 0));
		// Vertical anchor for tiles, raised by the slider corner offset above the 514 baseline.
		int centerY = 514 - Consts.CornersTopTouchSliderOffset;
		Rect buttonRect;
		if (needBuy)
		{
			bool isLevel3 = helicopterUpgradeLevelToBuy == HelicopterUpgradeLevel.Level3;
			// Here levelDirty means the pilot can afford the next level. When it is false, the
			// price is drawn dark grey.
			bool levelDirty = UpgradeHelper.IsEnoughMoneyToBuyUpgrade((currentHelicopterUpgradeType), helicopterUpgradeLevelToBuy);
			Texture boxIcon = upgradeSelected
								  ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNoOn"]
								  : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNo"];
			Rect iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, centerY, boxIcon.width, boxIcon.height, center, DialogsHelper.MenuVerticalCenter);
			iconRect.x = left - 2 + 9;
			GUI.DrawTexture(iconRect, boxIcon);

			// The button is always live for the first, highlighting tap. Once the tile is
			// highlighted it only takes the buying tap if the pilot can afford it.
			if (!upgradeSelected || levelDirty)
			{
				ButtonHelper.FullScreenButton(iconRect, OnUpgradeClick, new object[] { currentHelicopterUpgradeType, helicopterUpgradeLevelToBuy });
			}

			// A border strip behind the black "UPGRADE HELICOPTER" caption, nudged 3 units down
			// for the text.
			Texture border = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuSkinLineOff"];
			// борд
			buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 479, Mathf.RoundToInt(iconRect.width - 3), 24, center, DialogsHelper.MenuVerticalCenter);
			buttonRect.x = iconRect.x + 2;
			GUI.DrawTexture(buttonRect, border);
			buttonRect.y += 3;
			FontHelper.SetFontSize(FontSize.Pt18);
			GUIStyle styleForUpgrade = StyleHelper.LabelStyle;
			styleForUpgrade.normal.textColor = Color.black;
			styleForUpgrade.alignment = TextAnchor.MiddleCenter;
			//Надпись UPGRADE HELICOPTER на рамочке
			LabelHelper.GuiLabel(buttonRect, LocalizationManager.ToLocalizedString(LocalizationKey.UpgradeHelicopter).ToUpper(), styleForUpgrade);

			FontHelper.SetFontSize(FontSize.Pt24);
			string value = MoneyHelper.GetFormattedMoneyString(
														MoneyHelper.GetCostOfUpgrade(
																					Profile.Pilot.HelicopterModelType,
																					currentHelicopterUpgradeType,
																					helicopterUpgradeLevelToBuy));
			styleForUpgrade.alignment = TextAnchor.MiddleLeft;
			int valueWidth = StyleHelper.GetStringWidth(value, styleForUpgrade);
			Texture currency = isLevel3
								   ? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuGoldSmall"]
								   : CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuSilverSmall"];
			int currencyOffset = 5;
			int everythingWidth = valueWidth + currency.width + currencyOffset;
			int picOffset = levelDirty
								? upgradeSelected
									  ? 35
									  : 20
								: 20;
			//Надпись - количество денег за улучшение на иконке улучшение
			buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 390 + picOffset, 500, 100, 480, DialogsHelper.MenuVerticalCenter);
			buttonRect.x = left + 9;
			buttonRect.x += (130 - everythingWidth) / 2 + currency.width + currencyOffset;
			if (levelDirty)
			{
				styleForUpgrade.normal.textColor = isLevel3
													   ? ColorHelper.OrangeColor
													   : ColorHelper.LightGreyColor;
			}
			else
			{
				styleForUpgrade.normal.textColor = ColorHelper.DarkGreyColor;
			}

			LabelHelper.GuiLabel(buttonRect, value, styleForUpgrade);

			buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 390 + picOffset, currency.width, currency.height, 480, DialogsHelper.MenuVerticalCenter);
			buttonRect.x = left + 9;
			buttonRect.x += (130 - everythingWidth) / 2;
			GUI.DrawTexture(buttonRect, currency);

			if (upgradeSelected && levelDirty)
			{
				// На карте
				buttonRect = RectHelper.CreateScaledRect(
												 ScaleType.ScalePosition,
												 screenLeftOffset,
												 402,
												 130,
												 24,
												 480,
												 DialogsHelper.MenuVerticalCenter);
				buttonRect.x = left + 9;
				FontHelper.SetFontSize(FontSize.Pt24);
				styleForUpgrade.alignment = TextAnchor.MiddleCenter;
				styleForUpgrade.normal.textColor = isLevel3
													   ? ColorHelper.OrangeColor
													   : ColorHelper.LightGreyColor;
				//Надпись Buy если тапнуть на улучшение
				LabelHelper.GuiLabel(buttonRect, LocalizationManager.ToLocalizedString(LocalizationKey.Buy).ToUpper(), styleForUpgrade);
			}

			screenLeftOffset += Mathf.RoundToInt(horizontalDistance + iconRect.width);
			drew++;
		}

		foreach (ArmoryItemBase armoryItem in ArmoryManager.GetItemsForType(currentArmoryItemType, true))
		{
			bool isActiveItem = !upgradeSelected && armoryItem.ArmoryItem == currentArmoryItem;

			Texture icon = armoryItem.ItemIcon;

			Texture boxIcon = isActiveItem
								  ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNoOn"]
								  : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNo"];
			float opacity = 1;
			//Менял прозрачность иконок меню
			ColorHelper.SetOpacity(opacity);
			GUIStyle labelStyle = StyleHelper.LabelStyle;
			Rect iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, centerY, boxIcon.width, boxIcon.height, center, DialogsHelper.MenuVerticalCenter);
			float diffLeft = 9 + (horizontalDistance + iconRect.width) * drew;
			iconRect.x = left - 2 + diffLeft;
			GUI.DrawTexture(iconRect, boxIcon);

			if (isActiveItem && !ArmoryManager.IsDefaultItem(armoryItem.ArmoryItem))
			{
				//Иконка покупки улучшения и средств рядом (Стрелка в разные стороны вверх и вниз).
				bool levelDirty = true;

				//Надпись Buy если тапнуть на улучшение
				buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 390, 130, 24, 480, DialogsHelper.MenuVerticalCenter);
				buttonRect.x = left + diffLeft;
				FontHelper.SetFontSize(FontSize.Pt24);
				labelStyle.alignment = TextAnchor.MiddleCenter;
				if (levelDirty)
				{
					labelStyle.normal.textColor = armoryItem.IsGold
													  ? ColorHelper.OrangeColor
													  : ColorHelper.LightGreyColor;
				}
				else
				{
					labelStyle.normal.textColor = ColorHelper.DarkGreyColor;
				}

				if (levelDirty)
				{
					LabelHelper.GuiLabel(buttonRect, LocalizationManager.ToLocalizedString(LocalizationKey.Buy).ToUpper(), labelStyle);
				}

				FontHelper.SetFontSize(FontSize.Pt24);
				// Unlike DrawPointer, the price here has no VIP discount suffix.
				string value = MoneyHelper.GetFormattedMoneyString(armoryItem.Price.Value);
				labelStyle.alignment = TextAnchor.MiddleLeft;
				int valueWidth = StyleHelper.GetStringWidth(value, labelStyle);
				Texture currency = armoryItem.IsGold
									   ? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuGoldSmall"]
									   : CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuSilverSmall"];
				int currencyOffset = 5;
				int everythingWidth = valueWidth + currency.width + currencyOffset;
				int picOffset = levelDirty
									? upgradeSelected
										  ? 35
										  : 20
									: 20;
				//Надпись - количество денег за улучшение на иконке улучшение
				buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 390 + picOffset, 500, 100, 480, DialogsHelper.MenuVerticalCenter);
				buttonRect.x = left + 9;
				buttonRect.x += (130 - everythingWidth) / 2 + currency.width + currencyOffset;
				LabelHelper.GuiLabel(buttonRect, value, labelStyle);

				buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 390 + picOffset, currency.width, currency.height, 480, DialogsHelper.MenuVerticalCenter);
				buttonRect.x = left + 9;
				buttonRect.x += (130 - everythingWidth) / 2;
				GUI.DrawTexture(buttonRect, currency);

				buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 438, 130, 24, 480, DialogsHelper.MenuVerticalCenter);
				buttonRect.x = left + diffLeft;
				FontHelper.SetFontSize(FontSize.Pt24);
				labelStyle.alignment = TextAnchor.MiddleCenter;
				if (levelDirty)
				{
					labelStyle.normal.textColor = ColorHelper.AlmostWhiteColor;
				}
				else
				{
					labelStyle.normal.textColor = ColorHelper.DarkGreyColor;
				}

				string x = "x" + (ArmoryManager.GetPackSize(currentArmoryItem)).ToString();
				LabelHelper.GuiLabel(buttonRect, x, labelStyle);
			}
			else
			{
				buttonRect = RectHelper.CreateScaledRect(
												 ScaleType.ScalePosition,
												 screenLeftOffset,
												 390 + (72 - icon.height) / 2,
												 icon.width,
												 icon.height,
												 480,
												 DialogsHelper.MenuVerticalCenter);
				buttonRect.x = left + diffLeft;
				buttonRect.x = buttonRect.x + (iconRect.width - buttonRect.width) / 2;
				GUI.DrawTexture(buttonRect, icon, ScaleMode.ScaleAndCrop);
			}
			//Кнопки на иконках с FullScreenButton
			ButtonHelper.FullScreenButton(iconRect, OnSelectArmoryItemClick, new object[] { armoryItem.ArmoryItem, armoryItem.ArmoryItemType });

			//Иконки нарисованые внутри кнопок
			buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 482, Mathf.RoundToInt(iconRect.width), 24, center, DialogsHelper.MenuVerticalCenter);
			buttonRect.x = iconRect.x;
			FontHelper.SetFontSize(FontSize.Pt18);
			labelStyle = StyleHelper.LabelStyle;
			labelStyle.normal.textColor = !upgradeSelected && armoryItem.ArmoryItem == currentArmoryItem
											  ? ColorHelper.AlmostWhiteColor
											  : ColorHelper.GreyColor;
			labelStyle.alignment = TextAnchor.MiddleCenter;
			LabelHelper.GuiLabel(buttonRect, armoryItem.NameShort.ToUpper(), labelStyle);

			// Owned non-default items that are not active show their count in a small badge at the
			// tile's top left.
			if (!ArmoryManager.IsDefaultItem(armoryItem.ArmoryItem) && !isActiveItem && ArmoryManager.GetCount(armoryItem.ArmoryItem) > 0)
			{
				//Пакетики со всякими бонусами внизу.
				buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftOffset, 390, 40, 28, 480, DialogsHelper.MenuVerticalCenter);
				buttonRect.x = left + diffLeft;
				FontHelper.SetFontSize(FontSize.Pt24);
				labelStyle = StyleHelper.LabelStyle;
				labelStyle.normal.textColor = ColorHelper.AlmostWhiteColor;
				labelStyle.alignment = TextAnchor.MiddleCenter;
				LabelHelper.GuiLabel(buttonRect, armoryItem.CountPurchased.ToString(), labelStyle);
			}

			screenLeftOffset += Mathf.RoundToInt(horizontalDistance + iconRect.width);
			drew++;
		}
	}

	/// <summary>
	/// отрисовка упгрейда в углу при нажатии на улучшение
	/// </summary>
	/// <param name="helicopterUpgradeLevelToBuy"></param>
	private static void DrawSidePanel(HelicopterUpgradeLevel helicopterUpgradeLevelToBuy)
	{
		// Scales the panel's left edge by the device's horizontal multiplier and divides it by the
		// size multiplier.
		int screenLeftPosition = (int)(535 * DeviceMultipliers.HorizontalMultiplier / DeviceMultipliers.SizeMultiplier);

		Texture box = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMainWindow"];
		Rect buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftPosition, 135, 335, 200, Consts.MainWindowLeftNotScaleFrom, 135);
		GUI.DrawTexture(buttonRect, box);

		//Улучшение текст в боковом меню при нажатии на улучшение
		buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftPosition + 5, 135, 325, 60, Consts.MainWindowLeftNotScaleFrom, 135);
		FontHelper.SetFontSize(FontSize.Pt30);
		GUIStyle styleForLabel = StyleHelper.LabelStyle;
		styleForLabel.normal.textColor = ColorHelper.AlmostWhiteColor;
		styleForLabel.alignment = TextAnchor.MiddleCenter;
		// Heading names the upgrade when its tile is highlighted, otherwise the current armory
		// item.
		string value = upgradeSelected
						   ? LocalizationManager.ToLocalizedString(LocalizationKey.UpgradeHelicopter).ToUpper()
						   : ArmoryManager.GetName(currentArmoryItem).ToUpper();
		LabelHelper.GuiLabel(buttonRect, value, styleForLabel);

		//Улучшение описание в боковом меню при нажатии на улучшение
		buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, screenLeftPosition + 5, 195, 325, 140, Consts.MainWindowLeftNotScaleFrom, 135);
		FontHelper.SetFontSize(FontSize.Pt24);
		styleForLabel = StyleHelper.LabelStyle;
		styleForLabel.normal.textColor = ColorHelper.AlmostWhiteColor;
		styleForLabel.alignment = TextAnchor.MiddleCenter;
		// Defaults to the armory item's description. A highlighted upgrade tile replaces it with
		// the text for the level being bought; a level outside 1 to 3 blanks it.
		string additional = ArmoryManager.GetDescription(currentArmoryItem);
		if (upgradeSelected)
		{
			//Описание текстом участия каждого уровня улучшения при нажатии на улучшение
			switch (currentHelicopterUpgradeType)
			{
				case HelicopterUpgradeType.Bullet:
					switch (helicopterUpgradeLevelToBuy)
					{
						case HelicopterUpgradeLevel.Level1:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradeGun1);
							break;
						case HelicopterUpgradeLevel.Level2:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradeGun2);
							break;
						case HelicopterUpgradeLevel.Level3:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradeGun3);
							break;
						default:
							additional = string.Empty;
							break;
					}

					break;
				case HelicopterUpgradeType.Rocket:
					switch (helicopterUpgradeLevelToBuy)
					{
						case HelicopterUpgradeLevel.Level1:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradeRocket1);
							break;
						case HelicopterUpgradeLevel.Level2:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradeRocket2);
							break;
						case HelicopterUpgradeLevel.Level3:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradeRocket3);
							break;
						default:
							additional = string.Empty;
							break;
					}

					break;
				case HelicopterUpgradeType.AutoAimingRocket:
					switch (helicopterUpgradeLevelToBuy)
					{
						case HelicopterUpgradeLevel.Level1:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradeMissile1);
							break;
						case HelicopterUpgradeLevel.Level2:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradeMissile2);
							break;
						case HelicopterUpgradeLevel.Level3:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradeMissile3);
							break;
						default:
							additional = string.Empty;
							break;
					}

					break;
				case HelicopterUpgradeType.Speed:
					switch (helicopterUpgradeLevelToBuy)
					{
						case HelicopterUpgradeLevel.Level1:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradeActive1);
							break;
						case HelicopterUpgradeLevel.Level2:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradeActive2);
							break;
						case HelicopterUpgradeLevel.Level3:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradeActive3);
							break;
						default:
							additional = string.Empty;
							break;
					}

					break;
				case HelicopterUpgradeType.Strength:
					switch (helicopterUpgradeLevelToBuy)
					{
						case HelicopterUpgradeLevel.Level1:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradePassive1);
							break;
						case HelicopterUpgradeLevel.Level2:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradePassive2);
							break;
						case HelicopterUpgradeLevel.Level3:
							additional = LocalizationManager.ToLocalizedString(LocalizationKey.HangarUpgradePassive3);
							break;
						default:
							additional = string.Empty;
							break;
					}

					break;
			}
		}

		LabelHelper.GuiLabel(buttonRect, additional, styleForLabel);
	}

	/// <summary>
	/// Two-tap pattern: the first tap highlights the tile, and a tap while it is highlighted
	/// forwards the type and level to OnBuyArmoryItemClick.
	/// </summary>
	private static void OnUpgradeClick(object[] objects)
	{
		if (upgradeSelected)
		{
			OnBuyArmoryItemClick(objects);
		}
		else
		{
			upgradeSelected = true;
		}
	}	

	private static void OnSelectArmoryItemClick(object[] objects)
	{
		// A tap on the already active non-default item, with the upgrade tile not highlighted,
		// buys it. Any other tap makes the tapped item current.
		if ((ArmoryItem)(int)objects[0] == currentArmoryItem &&
			!ArmoryManager.IsDefaultItem(currentArmoryItem) &&
			!upgradeSelected)
		{
			OnBuyArmoryItemClick(objects);
		}
		else
		{
			currentArmoryItem = (ArmoryItem)(int)objects[0];
			currentArmoryItemType = (ArmoryItemType)(int)objects[1];

			// When none of the tapped item are held, the type's default item is equipped instead.
			// The tapped item stays current so its buy panel is shown.
			ArmoryItem setupArmoryItem = (ArmoryManager.GetCount(currentArmoryItem) > 0) ? currentArmoryItem
																						 : ArmoryManager.GetDefaultItemForType(currentArmoryItemType);
			ArmoryManager.SelectItem(setupArmoryItem, currentArmoryItemType);
		}

		// Any item tap leaves the upgrade tile unhighlighted.
		upgradeSelected = false;
	}

    private static void OnBuyArmoryItemClick(object[] objects)
	{
		// Branches on the highlight state. With upgradeSelected, objects carry the upgrade type
		// and level from OnUpgradeClick; otherwise objects are ignored and currentArmoryItem is
		// bought.
		if (upgradeSelected)
		{
			var upgradeInfo = (HelicopterUpgradeType)(int)objects[0];
			var helicopterUpgradeLevel = (HelicopterUpgradeLevel)(int)objects[1];
			bool isLevel3 = helicopterUpgradeLevel == HelicopterUpgradeLevel.Level3;

			int price = MoneyHelper.GetCostOfUpgrade(Profile.Pilot.Helicopter.HelicopterModelType, upgradeInfo, helicopterUpgradeLevel, true);
			// Level3 is paid from gold and lower levels from silver; on a shortfall, the message
			// shows the currency and the price.
			bool isEnough = isLevel3 ? price <= Profile.Pilot.Gold : price <= Profile.Pilot.Money;
            if (isEnough)
            {
                UpgradeHelper.BuyUpgrade(upgradeInfo, helicopterUpgradeLevel);
            }
            else
            {
                GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(new object[] { isLevel3, price });
            }
        }
		else
		{
            bool isGold = ArmoryManager.GetIsGold(currentArmoryItem);
            int discount = VipStatusHelper.ArmoryDiscountInPercentages;
            // Armory prices apply the pilot's VIP discount percentage, and the same discount is
            // passed on to PurchaseItem.
            int price = ArmoryManager.GetPriceWithDiscount(currentArmoryItem, discount);
			bool isEnough = isGold ? price <= Profile.Pilot.Gold : price <= Profile.Pilot.Money;
            if (isEnough)
            {
                // Equips the item before buying one, then logs the purchase to analytics with the
                // helicopter model, the item and the discounted price.
                ArmoryManager.SelectItem(currentArmoryItem, currentArmoryItemType);
                ArmoryManager.PurchaseItem(currentArmoryItem, 1, discount);

                HelicopterModelType helicopterModelType = Profile.Pilot.HelicopterModelType;
                Assets.Plugins.Analytics.Analytics.LogEvent("Shop Armory", "armbuy_" + helicopterModelType.ToString(), currentArmoryItem.ToString(), price);
            }
            else
            {
                GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(new object[] { isGold, price });
            }
        }
	}
    
	private static void OnGoToBank(object[] objects)
	{
		// Leaving for the purchase dialog reverts a pre-purchase model first, then switches with
		// the standard dialog animation duration.
		bool isPrePurchase = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.Helicopter.HelicopterModelType).IsPrePurchase;
		if (isPrePurchase)
		{
			ProfileHelicopterHelper.SelectPrevHelicopter();
			ChangeHelicopter();
		}

		GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Purchase, AnimationManager.AnimationDurationToSwitchMenuDialogs);
	}

	private static void OnBuyRefuse(object[] objects)
	{
	}

	private static void DrawTopButtons()
	{
		int top = 180;
		int screenRightPosition = 70;
		// When the shop has helicopters for sale, Shop takes the left slot and Armament the
		// centre. Otherwise Armament moves into the left-button slot, shifted by the difference
		// between the right and centre button offsets.
		if (ProfileHelicopterHelper.HelicoptersForShop.Count > 0)
		{
			//Shop
			GuiMenuCommon.Draw.DrawTopLeftButton(top, screenRightPosition, LocalizationManager.ToLocalizedString(LocalizationKey.HeliShop), OnShopClick, true, false, false, false, 0, true, true);
			//Armory
			GuiMenuCommon.Draw.DrawTopCentralButton(top, screenRightPosition, LocalizationManager.ToLocalizedString(LocalizationKey.Armament), OnArmoryClick, true, true, true, false, 0, true);
		}
		else
		{
			string titleArmory = LocalizationManager.ToLocalizedString(LocalizationKey.Armament);
			int left = top + (Consts.MainWindowRightButtonLeftOffset - Consts.MainWindowRightLeftCentralButtonLeftOffset);
			GuiMenuCommon.Draw.DrawTopLeftButton(left, screenRightPosition, titleArmory, OnArmoryClick, true, true, true, false, 0, true, false);
		}

		//Improvements
		GuiMenuCommon.Draw.DrawTopRightButton(
											top, screenRightPosition, LocalizationManager.ToLocalizedString(LocalizationKey.Boosts),
											OnImprovementsClick, true, false, false, false, 0, true);
	}

	private static void DrawNewStatusIcon()
	{
		Texture textures = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuTournamentStatusIconNew"];
		int left = 162;
		int top = 504;
		// On desktop, over the main menu, the badge sits 10 units lower.
		if (!Version.IsMobileOs && DialogsHelper.CurrentDialog == GameDialog.MainMenu)
		{
			top += 10;
		}

		if (textures != null)
		{
			// Centres the badge on left + 20, 17 units below top.
			Rect buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 20 - textures.width / 2, top + 17, textures.width, textures.height, left, top);
			GUI.DrawTexture(buttonRect, textures);
		}
	}

	/// <summary>
	/// Усиления
	/// </summary>
	/// <param name="objects"></param>
	private static void OnImprovementsClick(object[] objects)
	{
		bool isPrePurchase = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.Helicopter.HelicopterModelType).IsPrePurchase;
		if (isPrePurchase)
		{
			ProfileHelicopterHelper.SelectPrevHelicopter();
			ChangeHelicopter();
		}

		// Opens the boosts dialog on the bonus passed in, or on Shield when called with no bonus,
		// as the keyboard path does with null.
		if (objects != null && objects.Length > 0 && objects[0] is UpgradeBonus)
		{
			var upgradeBonus = (UpgradeBonus)(int)objects[0];
			GuiMenuUpgradeBonus.CurrentUpgradeBonus = upgradeBonus;
		}
		else
		{
			GuiMenuUpgradeBonus.CurrentUpgradeBonus = UpgradeBonus.Shield;
		}

		GuiMenuCommon.Click.OnNextDialogClick(GameDialog.UpgradeBonus);
	}

	/// <summary>
	/// Под вертолетом кнопки (Обновить)
	/// </summary>
	private static void DrawRepairButton()
	{
		// The repair button is hidden while the skin panel is open.
		if (Profile.Pilot.Helicopter.NeedToRepair && !isSkinIconSelected)	
		{ 
			//функция кнопки под вертолетом обновить
			GuiMenuCommon.Draw.DrawBottomCentralButton(LocalizationManager.ToLocalizedString(LocalizationKey.Repair), OnRepairClick, 15, 370, 0, 370, true);
        }
	}

	private static void DrawSkinIcon()
	{
		// Draws the skin icon in slot 5 of 6. With a controller, the icon looks selected only
		// while focus has not moved into the drop-ups.
		GuiMenuCommon.Draw.DrawIcon( GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconSkin"],
									LocalizationManager.ToLocalizedString(LocalizationKey.Skin),
									OnSkinIconClick, null, 5, 6, //Количество кнопок братьев слева
					(GameControllerApple.IsConnected || JoystickGameController.IsHasKnowPads) ? (isSkinIconSelected && !skinFocusOn)
							 : isSkinIconSelected);
    if (isSkinIconSelected)
		{
            DrawSkinDrawUps();
		}
    }

	private static void DrawSkinDrawUps()
	{
		foreach (Skin skin in possibleSkinListIncludingDefaultSkin)
		{
			SkinType skinType = SkinHelper.GetSkinType(skin);
			bool isSelected = selectedSkinIndex == possibleSkinListIncludingDefaultSkin.IndexOf(skin);
			// Every skin draws as owned except the one selected in buying mode that the pilot
			// lacks, so only the skin being bought shows its price state.
			bool hasPilotSkin = !isBuyingSkin || !isSelected || SkinHelper.HasPilotSkin(skin);
			bool noSkin = !SkinHelper.HasPilotSkin(skin);
			// noRank checks whether the pilot's rank allows this helicopter model, not the skin,
			// and applies only to unowned skins.
			bool noRank = !SkinHelper.HasPilotSkin(skin) && !RankHelper.CanThatRankHaveHelicopter(Profile.Pilot.Rank, Profile.Pilot.Helicopter.HelicopterModelType);
			// The check mark goes on the skin actually fitted to the helicopter, which can differ
			// from the previewed one.
			bool needCheckMark = skin == Profile.Pilot.Helicopter.SelectedSkin;
			string forkType = null;
			if (skinType == SkinType.Ghost)
			{
				forkType = "Skins";
			}

			GuiMenuCommon.Draw.DrawDropUpBuySkin(
												OnSkinClick, skin,
												SkinHelper.GetIconForSkinType(skinType), SkinHelper.GetNameForSkinType(skinType),
												SkinHelper.GetPriceForSkin(skin), SkinHelper.GetIndexForSkinType(skinType), 6,
												hasPilotSkin, noSkin, noRank,
												(GameControllerApple.IsConnected || JoystickGameController.IsHasKnowPads)
													? selectedSkinIndex ==
													  possibleSkinListIncludingDefaultSkin.IndexOf(
																								  skin) &&
													  skinFocusOn
													: false, needCheckMark, forkType);
		}
	}

	/// <summary>
	/// ФУНЦИЯ УРОНА (переключатель слот и выбор кадлибар).
	/// </summary>
	/// <param name="helicopterUpgradeType"></param>
	/// <returns></returns>
	private static int GetAddidionalValueForDamage(HelicopterUpgradeType helicopterUpgradeType)
	{
		// Only the open type gets an extra value. It is the upgrade gain while the upgrade tile is
		// highlighted and below Level3, and otherwise the bonus from the current armory item.
		var addValue = 0;
		if (helicopterUpgradeType == currentHelicopterUpgradeType && isIconButtonSelected)
		{
			HelicopterModelType helicopterModelType = Profile.Pilot.HelicopterModelType;
			HelicopterUpgradeLevel upgradeLevel = UpgradeHelper.GetUpgradeLevel(helicopterUpgradeType);
			if (upgradeSelected && upgradeLevel != HelicopterUpgradeLevel.Level3)
			{
				addValue = UpgradeHelper.GetParameterAdditionlaValue(helicopterUpgradeType);
			}
			else
			{
				addValue = GetAdditionalDamageValueForArmoryItem(currentArmoryItem);
			}
		}

		return addValue;
	}

	/// <summary>
	/// ИЛИ ПЕРВАЯ СТРАНИЧКА УРОНА  (+10 в строке урона за улучшение)
	/// </summary>
	/// <returns></returns>
	private static int GetAdditionalDamageValue()
	{
		// Each flag is 0 or 1, so only the open type contributes, weighted 6, 2 and 1 as in
		// GetDamageValue. A bullet upgrade gain of 2 adds 12, and nothing adds while no icon is
		// open.
		var isBullet = currentHelicopterUpgradeType == HelicopterUpgradeType.Bullet && isIconButtonSelected ? 1 : 0;
		var isRocket = currentHelicopterUpgradeType == HelicopterUpgradeType.Rocket && isIconButtonSelected ? 1 : 0;
		var isMissile = currentHelicopterUpgradeType == HelicopterUpgradeType.AutoAimingRocket && isIconButtonSelected ? 1 : 0;

		if (upgradeSelected)
		{
			return UpgradeHelper.GetParameterAdditionlaValue(HelicopterUpgradeType.Bullet)*6*isBullet +
				   UpgradeHelper.GetParameterAdditionlaValue(HelicopterUpgradeType.Rocket)*2*isRocket +
				   UpgradeHelper.GetParameterAdditionlaValue(HelicopterUpgradeType.AutoAimingRocket)*isMissile;
		}
		else
		{
			// The armory bonus is weighted the same way, so a rocket item bonus of 5 adds 10 to
			// the bar.
			int additionalValueForArmoryItem = GetAdditionalDamageValueForArmoryItem(currentArmoryItem);
			return additionalValueForArmoryItem * 6 * isBullet +
				   additionalValueForArmoryItem * 2 * isRocket +
				   additionalValueForArmoryItem * isMissile;
		}
	}

	/// <summary>
	/// Улучшение оружия и бомбочек (ФУНКЦИЯ УРОНА ЧИСЛО делет  за счет +10)
	/// </summary>
	/// <returns></returns>
	private static int GetAdditionalDamageValueForArmoryItem(ArmoryItem armoryItem)
	{
		// GunPiercing adds a percentage of the bullet value, so bullet 40 with modifier 25 gives
		// round(40 × 25 × 0.01) = 10. The fire and explosive items add their modifier flat, and
		// any other item adds 0.
		int addValue = 0;
		switch (armoryItem)
		{
			case ArmoryItem.GunFire:
				addValue = ArmoryManager.GetValueModifier(armoryItem);
				break;
			case ArmoryItem.GunPiercing:
				addValue = Mathf.RoundToInt(UpgradeHelper.GetParameterValueForCurrentHelicopter(HelicopterUpgradeType.Bullet) * ArmoryManager.GetValueModifier(armoryItem) * 0.01f);
				break;
			case ArmoryItem.RocketFire:
				addValue = ArmoryManager.GetValueModifier(armoryItem);
				break;
			case ArmoryItem.RocketExplosive:
				addValue = ArmoryManager.GetValueModifier(armoryItem);
				break;
			default:
				break;
		}

		return addValue;
	}

	private static string GetDamageString(HelicopterUpgradeType helicopterUpgradeType)
	{
		// Shows the weapon's base value, with "+N" appended for the open type when its extra is
		// nonzero, as in "40+10".
		var value = UpgradeHelper.GetParameterValueForCurrentHelicopter(helicopterUpgradeType).ToString();
		if (currentHelicopterUpgradeType == helicopterUpgradeType && isIconButtonSelected)
		{
			var add = GetAddidionalValueForDamage(helicopterUpgradeType); // ВТОРОЙ ПАРАМЕТР ДОП УРОНА УЛУЧШЕНИЯ
			value = add != 0 ? string.Format("{0}+{1}", value, add) : value;
		}
		return value;
	}

	private static int GetDamageValue()//ВЫВОД УРОНА
	{
		// Weights are 6 for bullets, 2 for rockets and 1 for auto-aiming rockets, the same weights
		// used for the maximum and the previews.
		return UpgradeHelper.GetParameterValueForCurrentHelicopter(HelicopterUpgradeType.Bullet)*6 +
			   UpgradeHelper.GetParameterValueForCurrentHelicopter(HelicopterUpgradeType.Rocket)*2 +
			   UpgradeHelper.GetParameterValueForCurrentHelicopter(HelicopterUpgradeType.AutoAimingRocket);
	}

	private static int GetMaxDamageValue()//ВЫВОД УРОНА БОЛЬШЕ НА ВЕРТОЛЕТЕ
	{
		return UpgradeHelper.GetParameterMaxValue(HelicopterUpgradeType.Bullet)*6 +
			   UpgradeHelper.GetParameterMaxValue(HelicopterUpgradeType.Rocket)*2 +
			   UpgradeHelper.GetParameterMaxValue(HelicopterUpgradeType.AutoAimingRocket);
	}

	private static void OnBuySkinClick(object[] skinParam)
	{
		var skin = (Skin)(int)skinParam[0];
		// Skins are paid in gold. On a shortfall the skin icon is toggled, which closes the open
		// panel, before the message is shown.
		if (Profile.Pilot.Gold >= SkinHelper.GetPriceForSkin(skin))
		{
			OnBuySkinClickConfirm(skinParam);
		}
		else
		{
			OnSkinIconClick(null);
			GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(new object[] { true, SkinHelper.GetPriceForSkin(skin) });
		}
	}

	private static void OnBuySkinClickConfirm(object[] skinParam)
	{
		var skin = (Skin)(int)skinParam[0];
		// ResetSkinIcon closes the panel and rebuilds the list, so the index again follows the
		// helicopter's selected skin.
		SkinHelper.BuySkin(skin);
		ResetSkinIcon();
	}

	private static void OnBuyUpgradeClick(object[] parameters)
	{
        HelicopterUpgradeType type = (HelicopterUpgradeType)(int)parameters[0];
        HelicopterUpgradeLevel helicopterUpgradeLevel = (HelicopterUpgradeLevel)(int)parameters[1];
        // Buys directly and closes the icon panel. Its only caller, the keyboard Enter path,
        // reopens the panel right after.
        UpgradeHelper.BuyUpgrade(type, helicopterUpgradeLevel);
        isIconButtonSelected = false;
    }

	private static void OnRepairClick(object[] objects)
	{
		// Closes the icon panel so that the wear bar's repair preview is not mixed with an upgrade
		// preview.
		isIconButtonSelected = false;
		GuiMenuHelper.OnRepairClick(objects);
	}

	private static void OnSellCancelClick(object[] parameters)
	{
		isSellButtonPressed = false;
		isIconButtonSelected = false;
	}

	private static void OnSellClick(object[] objects)
	{
		// Called twice per sale. The first call arms the confirmation drawn by OnGui; the alert's
		// confirm then arrives with the flag set, sells the current helicopter and reloads the
		// model.
		if (isSellButtonPressed)
		{
			isSellButtonPressed = false;
			ProfileHelicopterHelper.SellHelicopter();
			GuiMenuCommon.Helicopter.InitializeHelicopter();
		}
		else
		{
			isSellButtonPressed = true;
		}

		isIconButtonSelected = false;
	}

	private static void OnShopClick(object[] objects)
	{
		bool isPrePurchase = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.Helicopter.HelicopterModelType).IsPrePurchase;
		if (isPrePurchase)
		{
			ProfileHelicopterHelper.SelectPrevHelicopter();
			ChangeHelicopter();
		}

		GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Shop);
	}

	private static void OnArmoryClick(object[] objects)
	{
		GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Armory);
	}

	private static void OnSkinClick(object[] skinParam)
	{
		var skin = (Skin)(int)skinParam[0];
		// When the rank does not allow the helicopter and the skin is not owned, a tap only
		// previews the skin and never starts a purchase.
		bool noRank = !SkinHelper.HasPilotSkin(skin) &&
					  !RankHelper.CanThatRankHaveHelicopter(Profile.Pilot.Rank, Profile.Pilot.Helicopter.HelicopterModelType);
		if (noRank)
		{
			selectedSkinIndex = possibleSkinListIncludingDefaultSkin.IndexOf(skin);
			GuiMenuCommon.Helicopter.ChangeTexture(skin, Profile.Pilot.HelicopterModelType);
		}
		else if (selectedSkinIndex == possibleSkinListIncludingDefaultSkin.IndexOf(skin))
		{
			if (!SkinHelper.HasPilotSkin(skin))
			{
				if (isBuyingSkin)
				{
					OnBuySkinClick(skinParam);
				}
				else
				{
					isBuyingSkin = !isBuyingSkin;
				}
			}
		}
		else
		{
			// A tap on a different skin fits it at once if owned, or starts buying mode if not.
			// Either way it becomes the previewed skin.
			if (SkinHelper.HasPilotSkin(skin))
			{
				Profile.Pilot.Helicopter.SelectedSkin = skin;
			}
			else
			{
				isBuyingSkin = true;  //нажатие скина выбор- два уточняюших вопроса
			}

			selectedSkinIndex = possibleSkinListIncludingDefaultSkin.IndexOf(skin);
			GuiMenuCommon.Helicopter.ChangeTexture(skin, Profile.Pilot.HelicopterModelType);
		}
	}

	private static void OnSkinIconClick(object[] objects)
	{
		GuiMenuCommon.Helicopter.InitializeHelicopter();
		// The previous state is saved because ResetSkinIcon always clears isSkinIconSelected, and
		// the toggle below needs the old value.
		bool wasSkinIconSelected = isSkinIconSelected;
		isIconButtonSelected = false;
		isBuyingSkin = false;
		ResetSkinIcon();
		// Opening the panel starts its list from the top.
		if (!wasSkinIconSelected)
		{
			slider.Reset();
		}

		isSkinIconSelected = !wasSkinIconSelected;
		// Clears the sticker highlight both when the panel opens and when it closes.
		selectedStikerId = 0;
	}

	private static void ResetSkinIcon()
	{
		isSkinIconSelected = false;
		possibleSkinListIncludingDefaultSkin = SkinHelper.GetPossibleSkinList(Profile.Pilot.HelicopterModelType, Profile.Pilot.HelicopterBoughtInStore);
		// List.IndexOf gives -1 when the fitted skin is not among the offered ones, and then no
		// drop-up matches it.
		selectedSkinIndex = possibleSkinListIncludingDefaultSkin.IndexOf(Profile.Pilot.Helicopter.SelectedSkin);
	}

	private static void SelectNextHelicopterModel()
	{
		ProfileHelicopterHelper.SelectNextHelicopter();
		ChangeHelicopter();
	}

	private static void SelectPrevHelicopterModel()
	{
		ProfileHelicopterHelper.SelectPrevHelicopter();
		ChangeHelicopter();
	}

	private static void SelectUpgradeType(object[] objects)
	{
		// Choosing an icon drops the repair preview and the skin panel and reloads the model,
		// discarding any skin or sticker preview.
		GuiMenuHelper.isAlertRepairShowed = false;
		GuiMenuCommon.Helicopter.InitializeHelicopter();
		ResetSkinIcon();
		var helicopterUpgradeType = (HelicopterUpgradeType)(int)objects[0];
		// A tap on the icon that is already open closes it, and a tap on any other opens it.
		if (isIconButtonSelected && currentHelicopterUpgradeType == helicopterUpgradeType)
		{
			isIconButtonSelected = false;
		}
		else
		{
			isIconButtonSelected = true;
		}

		currentHelicopterUpgradeType = helicopterUpgradeType;
		upgradeSelected = false;

		// When the previously shown item has none left, the default item of the previously shown
		// type is equipped. This happens before SelectArmorySlot switches to the new type.
		if (ArmoryManager.GetCount(currentArmoryItem) <= 0)
		{
			ArmoryManager.SelectItem(ArmoryManager.GetDefaultItemForType(currentArmoryItemType), currentArmoryItemType);
		}

		SelectArmorySlot();
	}

	private static void SelectArmorySlot()
	{
		// Maps the upgrade type to its armory slot and makes the item currently selected in that
		// slot the current one.
		currentArmoryItemType = ArmoryManager.GetArmoryItemTypeForUpgradeType(currentHelicopterUpgradeType);
		currentArmoryItem = ArmoryManager.GetSelectedItemForType(currentArmoryItemType);
	}

	#endregion

	#region Nested Classes

	/// <summary>
	/// Keyboard and controller focus for the hangar. Level 1 is the top buttons (left opens the
	/// shop, right opens boosts). Level 2 is the helicopter row (left/right switch helicopters,
	/// Enter repairs). Level 3 is the icon row (left/right walk Speed, Strength, Bullet, Rocket,
	/// AutoAimingRocket, then the skin icon; Enter buys).
	/// </summary>
	private static class MenuKeyboard
	{
		#region Static Fields

		/// <summary>
		/// Minimum gap between accepted presses, in unscaled seconds, so a held stick repeats about
		/// four times a second.
		/// </summary>
		private const float TimeBeetweenPressingKeys = 0.25f;
		/// <summary>
		/// Current focus level, 1 to 3. DrawArrows sets it to 2 on a mouse click so that keyboard
		/// focus follows.
		/// </summary>
		public static int level;
		private static float timeLeftToPressKey;
		/// <summary>
		/// Skin type the controller has moved to within the drop-ups. It starts at the enum's
		/// default value.
		/// </summary>
		private static SkinType currentSkinType;

		#endregion

		#region Static Properties

		private static bool CanPressKey
		{
			// Input is ignored while the repeat timer runs or while an alert or the controller
			// instructions are on screen.
			get { return timeLeftToPressKey <= 0f && !AlertHelper.IsActive && !AppleControllerInstruction.IsActive; }
		}

		#endregion

		#region Public Methods

		public static void Awake()
		{
			level = 1;
		}

		public static void OnGui()
		{
		}

		public static void Update()
		{
			// The timer is updated last, so a press accepted this frame blocks every later
			// IsKeyPressed check in the same frame.
			CheckLeftRightKeys();
			CheckUpDownKeys();
			CheckEnterKey();
			UpdateTimeToPressKey();
		}

		#endregion

		#region Methods

		private static void CheckLeftRightKeys()
		{
			if (IsKeyPressed(KeyCode.LeftArrow))
			{
				LeftKeyPressed(null);
			}
			if (IsKeyPressed(KeyCode.RightArrow))
			{
				RightKeyPressed(null);
			}
		}

		public static void LeftKeyPressed(object[] objects)
		{
			switch (level)
			{
				case 3:
					ClickLeftOn3Level();
					break;
				case 2:
					ClickLeftOn2Level();
					break;
				case 1:
					ClickLeftOn1Level();
					break;
			}
		}

		private static void ClickLeftOn1Level()
		{
			// Left on the top row opens the shop only when it has helicopters, matching when
			// DrawTopButtons shows the Shop button.
			if (ProfileHelicopterHelper.HelicoptersForShop.Count > 0)
			{
				GuiMenuHangar.OnShopClick(null);
			}
		}

		private static void ClickLeftOn2Level()
		{
			bool isFirstInList = ProfileHelicopterHelper.IsHelicopterFirstInCollection;
			// Mirrors the left arrow in DrawArrows, including the isPrevNextClicked lock.
			if (!isFirstInList && !GuiMenuHangar.isPrevNextClicked)
			{
				GuiMenuHangar.isPrevNextClicked = true;
				GuiMenuHangar.SelectPrevHelicopterModel();
				GuiMenuCommon.Audio.OnClick();
				GuiMenuHangar.isPrevNextClicked = false;
			}
		}

		private static void ClickLeftOn3Level()
		{
			if (GuiMenuHangar.isSkinIconSelected)
			{
				// From the skin icon, left returns to the last upgrade icon, unless focus is in
				// the drop-ups, where left moves to the previous skin.
				if (!GuiMenuHangar.skinFocusOn)
				{
					GuiMenuHangar.currentHelicopterUpgradeType = HelicopterUpgradeType.AutoAimingRocket;
					GuiMenuHangar.isIconButtonSelected = true;
					GuiMenuHangar.isSkinIconSelected = false;
				}
				else
				{
					SelectPrevSkin();
				}
			}
			else
			{
				switch (GuiMenuHangar.currentHelicopterUpgradeType)
				{
					// Speed is the leftmost icon, so left there stays put but still opens it.
					case HelicopterUpgradeType.Speed:
						break;
					case HelicopterUpgradeType.Strength:
						GuiMenuHangar.currentHelicopterUpgradeType = HelicopterUpgradeType.Speed;
						break;
					case HelicopterUpgradeType.Bullet:
						GuiMenuHangar.currentHelicopterUpgradeType = HelicopterUpgradeType.Strength;
						break;
					case HelicopterUpgradeType.Rocket:
						GuiMenuHangar.currentHelicopterUpgradeType = HelicopterUpgradeType.Bullet;
						break;
					case HelicopterUpgradeType.AutoAimingRocket:
						GuiMenuHangar.currentHelicopterUpgradeType = HelicopterUpgradeType.Rocket;
						break;
				}

				GuiMenuHangar.isIconButtonSelected = true;
			}
			// The armory slot follows the newly focused type.
			GuiMenuHangar.SelectArmorySlot();
		}

		private static void SelectNextSkin()
		{
			// Skin order runs Special, Ghost, Chaos, Individuality, Camouflage, Stock. Stock is
			// the end, so right there stays on Stock.
			switch (currentSkinType)
			{
				case SkinType.Special:
					currentSkinType = SkinType.Ghost;
					break;
				case SkinType.Ghost:
					currentSkinType = SkinType.Chaos;
					break;
				case SkinType.Chaos:
					currentSkinType = SkinType.Individuality;
					break;
				case SkinType.Individuality:
					currentSkinType = SkinType.Camouflage;
					break;
				case SkinType.Camouflage:
					currentSkinType = SkinType.Stock;
					break;
			}

			// Moves to the first offered skin of the new type through the same path as a tap, so a
			// repeated move onto an unowned skin toggles buying mode.
			GuiMenuHangar.OnSkinClick(new object[] { GetSkinByType(currentSkinType) });
		}

		private static void SelectPrevSkin()
		{
			switch (currentSkinType)
			{
				case SkinType.Ghost:
					// Going back to Special is only possible when the helicopter has a custom skin
					// available; otherwise left on Ghost stays there.
					if (Profile.Pilot.Helicopter.IsAvalibleCustomSkin)
					{
						currentSkinType = SkinType.Special;
					}

					break;
				case SkinType.Chaos:
					currentSkinType = SkinType.Ghost;
					break;
				case SkinType.Individuality:
					currentSkinType = SkinType.Chaos;
					break;
				case SkinType.Camouflage:
					currentSkinType = SkinType.Individuality;
					break;
				case SkinType.Stock:
					currentSkinType = SkinType.Camouflage;
					break;
			}

			GuiMenuHangar.OnSkinClick(new object[] { GetSkinByType(currentSkinType) });
		}

		private static Skin GetSkinByType(SkinType skinType)
		{
			// Falls back to the first offered skin when none of the requested type exist, so an
			// empty list would throw here.
			Skin currentSkin = GuiMenuHangar.possibleSkinListIncludingDefaultSkin[0];
			var skinList = GuiMenuHangar.possibleSkinListIncludingDefaultSkin.Where(skin => skinType == SkinHelper.GetSkinType(skin)).ToList();
			if (skinList.Count > 0)
			{
				currentSkin = skinList[0];
			}

			return currentSkin;
		}

		private static void RightKeyPressed(object[] objects)
		{
			switch (level)
			{
				case 3:
					ClickRightOnLevel3Right();
					break;
				case 2:
					ClickRightOnLevel2Right();
					break;
				case 1:
					ClickRightOnLevel1Right();
					break;
			}
		}

		private static void ClickRightOnLevel1Right()
		{
			// Right on the top row opens boosts with no bonus, so Shield is preselected.
			GuiMenuHangar.OnImprovementsClick(null);
		}

		private static void ClickRightOnLevel2Right()
		{
			bool isLastInList = ProfileHelicopterHelper.IsHelicopterLastInCollection;
			if (!isLastInList && !GuiMenuHangar.isPrevNextClicked)
			{
				GuiMenuHangar.isPrevNextClicked = true;
				GuiMenuHangar.SelectNextHelicopterModel();
				GuiMenuCommon.Audio.OnClick();
				GuiMenuHangar.isPrevNextClicked = false;
			}
		}

		private static void ClickRightOnLevel3Right()
		{
			// With focus in the drop-ups, right moves to the next skin. Otherwise it steps through
			// the icon row, and from the skin icon it lands in the AutoAimingRocket case again,
			// which keeps the panel open.
			if (GuiMenuHangar.skinFocusOn && GuiMenuHangar.isSkinIconSelected)
			{
				SelectNextSkin();
			}
			else
			{
				switch (GuiMenuHangar.currentHelicopterUpgradeType)
				{
					case HelicopterUpgradeType.Speed:
						GuiMenuHangar.currentHelicopterUpgradeType = HelicopterUpgradeType.Strength;
						GuiMenuHangar.isIconButtonSelected = true;
						break;
					case HelicopterUpgradeType.Strength:
						GuiMenuHangar.currentHelicopterUpgradeType = HelicopterUpgradeType.Bullet;
						GuiMenuHangar.isIconButtonSelected = true;
						break;
					case HelicopterUpgradeType.Bullet:
						GuiMenuHangar.currentHelicopterUpgradeType = HelicopterUpgradeType.Rocket;
						GuiMenuHangar.isIconButtonSelected = true;
						break;
					case HelicopterUpgradeType.Rocket:
						GuiMenuHangar.currentHelicopterUpgradeType = HelicopterUpgradeType.AutoAimingRocket;
						GuiMenuHangar.isIconButtonSelected = true;
						break;
					case HelicopterUpgradeType.AutoAimingRocket:
						// Right past the last upgrade icon opens the skin panel directly, without
						// ResetSkinIcon or a slider reset, and clears the sticker highlight.
						GuiMenuHangar.isSkinIconSelected = true;
						GuiMenuHangar.selectedStikerId = 0;
						GuiMenuHangar.isIconButtonSelected = false;
						break;
				}
				GuiMenuHangar.SelectArmorySlot();
			}
		}

		private static void CheckUpDownKeys()
		{
			if (IsKeyPressed(KeyCode.UpArrow))
			{
				// While the skin panel is open, up and down only move focus between the skin icon
				// and the drop-ups, and the level stays 3.
				if (GuiMenuHangar.isSkinIconSelected)
				{
					GuiMenuHangar.skinFocusOn = true;
				}
				else if (level > 1)
				{
					// Leaving the icon row closes any open icon and the skin panel.
					if (level == 3)
					{
						GuiMenuHangar.isSkinIconSelected = false;
						GuiMenuHangar.isIconButtonSelected = false;
					}

					// With one helicopter or none, the helicopter row has nothing to do, so up
					// jumps straight to the top row.
					if (Profile.Pilot.HelicoptersCount <= 1)
					{
						level = 1;
					}
					else
					{
						level--;
					}
				}
			}

			if (IsKeyPressed(KeyCode.DownArrow))
			{
				if (GuiMenuHangar.isSkinIconSelected)
				{
					GuiMenuHangar.skinFocusOn = false;
				}
				else if (level < 3)
				{
					// Likewise, down skips the helicopter row when there is at most one
					// helicopter.
					if (Profile.Pilot.HelicoptersCount <= 1)
					{
						level = 3;
					}
					else
					{
						level++;
					}

					// Reaching level 3 opens the panel for currentHelicopterUpgradeType, and any
					// other level closes it.
					GuiMenuHangar.isIconButtonSelected = level == 3;
					GuiMenuHangar.SelectArmorySlot();
				}
			}
		}

		private static void CheckEnterKey()
		{
			// Return and KeypadEnter go through the repeat timer. The controller X-button checks
			// do not, so they are not throttled.
			if (IsKeyPressed(KeyCode.Return) || IsKeyPressed(KeyCode.KeypadEnter) || GameControllerApple.IsButtonXUp ||
				(JoystickGameController.IsHasKnowPads && JoystickGameController.isPressed(ControllerButtons.BUTX)))
			{
				switch (level)
				{
					case 2:
						// On the helicopter row, Enter repairs only when the helicopter needs it.
						// Level 1 has no Enter action.
						if (Profile.Pilot.Helicopter.NeedToRepair)
						{
							GuiMenuHangar.OnRepairClick(null);
						}

						break;
					case 3:
						if (GuiMenuHangar.isSkinIconSelected && GuiMenuHangar.skinFocusOn)
						{
							// Tries to buy the focused skin type. A purchase or a shortfall can
							// close the panel, so it is forced open again with focus kept in the
							// drop-ups.
							GuiMenuHangar.OnBuySkinClick(new object[] { GetSkinByType(currentSkinType) });
							GuiMenuHangar.isSkinIconSelected = true;
							GuiMenuHangar.selectedStikerId = 0;
							GuiMenuHangar.skinFocusOn = true;
						}
						else if (GuiMenuHangar.isIconButtonSelected && UpgradeHelper.GetUpgradeLevel(GuiMenuHangar.currentHelicopterUpgradeType) != HelicopterUpgradeLevel.Level3)
						{
							// Buys the level after the current one for the open type, then reopens
							// the panel that OnBuyUpgradeClick closed.
							HelicopterUpgradeLevel nextLevel = UpgradeHelper.GetNextUpgradeLevel(UpgradeHelper.GetUpgradeLevel(GuiMenuHangar.currentHelicopterUpgradeType));
							GuiMenuHangar.OnBuyUpgradeClick(new object[] { GuiMenuHangar.currentHelicopterUpgradeType, nextLevel });
							GuiMenuHangar.isIconButtonSelected = true;
						}

						break;
				}
			}
		}

		private static void UpdateTimeToPressKey()
		{
			if (timeLeftToPressKey > 0f)
			{
				// Counts down in unscaled time, so the key repeat keeps working while the game is
				// paused, and clamps at zero.
				timeLeftToPressKey -= Time.unscaledDeltaTime;
				if (timeLeftToPressKey < 0f)
				{
					timeLeftToPressKey = 0f;
				}
			}
		}

        private static bool IsKeyPressed(KeyCode keyCode)
        {
            // An Apple controller takes precedence over other known pads. A stick deflection
            // beyond 0.05 either way counts as the matching arrow, with up positive on Y.
            bool keyAxesPressed = false;
            if (GameControllerApple.IsConnected)
            {
                switch (keyCode)
                {
                    case KeyCode.LeftArrow:
                        keyAxesPressed = GameControllerApple.AxisX < -0.05F;
                        break;
                    case KeyCode.RightArrow:
                        keyAxesPressed = GameControllerApple.AxisX > 0.05F;
                        break;
                    case KeyCode.UpArrow:
                        keyAxesPressed = GameControllerApple.AxisY > 0.05F;
                        break;
                    case KeyCode.DownArrow:
                        keyAxesPressed = GameControllerApple.AxisY < -0.05F;
                        break;
                }
            }
            else
            if (JoystickGameController.IsHasKnowPads)
            {
                switch (keyCode)
                {
                    case KeyCode.LeftArrow:
                        keyAxesPressed = JoystickGameController.AxisXInMenu < -0.05F;
                        break;
                    case KeyCode.RightArrow:
                        keyAxesPressed = JoystickGameController.AxisXInMenu > 0.05F;
                        break;
                    case KeyCode.UpArrow:
                        keyAxesPressed = JoystickGameController.AxisYInMenu > 0.05F;
                        break;
                    case KeyCode.DownArrow:
                        keyAxesPressed = JoystickGameController.AxisYInMenu < -0.05F;
                        break;
                }
            }
            // Keyboard keys fire on release via GetKeyUp, while stick input fires on every frame
            // it is deflected. Each accepted press restarts the 0.25-second wait.
            bool res = CanPressKey && (Input.GetKeyUp(keyCode) || keyAxesPressed);
            if (res)
            {
                timeLeftToPressKey = TimeBeetweenPressingKeys;
            }

            return res;
        }

		#endregion
	}
    #endregion
}
