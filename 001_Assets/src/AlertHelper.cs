/*
 * Keeps one on-screen alert in static fields and draws it with Unity's immediate-mode GUI.
 * AddAlert and its shorthand wrappers overwrite every setting and switch drawing on. OnGui, run on
 * each GUI pass, draws a dimmed full-screen backdrop and then one of three layouts: a big window,
 * a controls window or a confirmation dialog. Update, run each frame, turns keys and controller
 * buttons into OK or cancel and counts down the auto-hide timer. Both outcomes go through
 * OnOkClick or OnCancelClick, which call the stored callback with its stored parameters and then
 * Hide. A new alert replaces the one showing instead of waiting behind it.
 */
using Assets.Scripts;
using Assets.Scripts.GuiMenu;
using Assets.Scripts.GuiMenu.Tools;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils;
using UnityEngine;
using Consts = Irrelevant.Assets.Scripts.GuiMenu.Consts;
using static Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;
using System;
using System.Collections.Generic;

public static class AlertHelper
{
    private static bool dontFade;
    private static bool isAutoHide;
    private static bool isConfirmation;
    private static string message;
    /// <summary>
    /// Callbacks given to AddAlert. OnOkClick and OnCancelClick call them with parametersOk and
    /// parametersCancel, never with the arguments those wrappers receive.
    /// </summary>
    private static Delegates.DelegateWithManyParameters onCancelClick;
    private static Delegates.DelegateWithManyParameters onOkClick;
    private static object[] parametersCancel;
    private static object[] parametersOk;
    private static bool shouldDraw;
    /// <summary>
    /// Seconds left before an auto-hiding alert closes. Hide and the auto-hide expiry park it at
    /// 1000000, and AddAlert treats any value above 900000 as no countdown running.
    /// </summary>
    private static float timeToHidePositive;
    private static string title;
    /// <summary>
    /// Set by DontHideOnFirstClick. The next Hide call only clears it, so the alert stays up
    /// through one close.
    /// </summary>
    private static bool dontHideOnFirstClick;
    private static bool hideOnClick = true;
    private static bool isBigWindow;
    private static bool isControlsWindow;
    /// <summary>
    /// Read by other drawing code. OnGui sets it only for the duration of a confirmation dialog's
    /// draw call and clears it on every other path.
    /// </summary>
    public static bool NeedToExtendButtonRegion;
    private static bool drawAdditionalButtons;
    private static bool drawCheckBox;
    private static string checkBoxLabel;
    /// <summary>
    /// Public check box state. It is drawn in the big window, flipped by a click, appended to the
    /// OK callback's parameters and reset to true by Hide.
    /// </summary>
    public static bool checkBoxValue = true;

    public static bool IsActive
    {
        get { return shouldDraw; }
        set { shouldDraw = value; }
    }

    public static void AddAlert(string titleParam, string messageParam, bool isConfirmationButNotNotification,
                                Delegates.DelegateWithManyParameters onOkClickParam = null, object[] parametersOkParam = null,
                                Delegates.DelegateWithManyParameters onCancelClickParam = null, object[] parametersCancelParam = null,
                                bool autoHide = false, float hideAfter = 0,
                                bool hideOnClickAnywhere = true, 
                                bool dontFadeBackground = false,
                                bool isBig = false,
								bool isControls = false,
                                bool showAdditionalButtons = true,
                                bool showCheckBox = false, 
                                string checkBoxLabelParam = "")
    {
        // The countdown restarts only when the title and the message both change and the new delay
        // differs from the remaining time by more than 0.2 s, or when the timer is parked.
        // Re-adding an alert with the same text keeps the time already run down. Example: after
        // Hide the timer holds 1000000, so AddAlert with hideAfter 5 sets it to 5.
        if ((title != titleParam && message != messageParam && Mathf.Abs(timeToHidePositive - hideAfter) > 0.2f) || timeToHidePositive > 900000)
            timeToHidePositive = hideAfter;

        title = titleParam;
        message = messageParam;
        isConfirmation = isConfirmationButNotNotification;
        onOkClick = onOkClickParam;
        parametersOk = parametersOkParam;
        onCancelClick = onCancelClickParam;
        parametersCancel = parametersCancelParam;
        isAutoHide = autoHide;
		hideOnClick = hideOnClickAnywhere;
        dontFade = dontFadeBackground;
        isBigWindow = isBig;
		isControlsWindow = isControls;
        drawAdditionalButtons = showAdditionalButtons;
        drawCheckBox = showCheckBox;
        checkBoxLabel = checkBoxLabelParam;

        // Drawing is switched on even if an alert is already showing; that alert's settings have
        // just been replaced.
        shouldDraw = true;
    }

    public static void AddNotification(string messageParam, bool autoHide = false, float hideAfter = 0, 
                                       bool hideOnClickAnywhere = true)
    {
        // Notifications have no cancel callback and use Hide as their OK action.
        AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.Notification), messageParam, false,                 
                 Hide, null, null, null, autoHide, hideAfter, hideOnClickAnywhere);
    }

    public static void AddAlertWindow(string caption, string text, Delegates.DelegateWithManyParameters onOkClickParam = null, object[] parametersOkParam = null)
    {
        // A null OK callback falls back to Hide. Big windows never close on a click outside their
        // buttons.
        AddAlert(caption, text, false, onOkClickParam ?? Hide, parametersOkParam, hideOnClickAnywhere: false, isBig: true);
    }

	public static void AddControlsWindow(string caption)
	{
        AddAlert(caption, string.Empty, false, Hide, hideOnClickAnywhere: false, isBig: true, isControls: true);
	}

	public static void OnGui()
	{
        // Cleared at the start of every pass, so it is true only while the confirmation below is
        // being drawn.
        NeedToExtendButtonRegion = false;

		if (shouldDraw)
		{
			Texture texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineBack"];

			Rect rectFull = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndSize, 0, 0, DeviceMultipliers.DefaultWidth, DeviceMultipliers.DefaultHeight, -1, -1);

            // A background that must not fade gets 0.1 whatever the window size; otherwise a big
            // window gets 0.9 and anything else gets 0.8.
            if (dontFade)
                ColorHelper.SetOpacity(0.1f);
            else if (isBigWindow)
                ColorHelper.SetOpacity(0.9f);
            else
			    ColorHelper.SetOpacity(0.8f);

            GUI.DrawTexture(rectFull, texture);

            // Restores full opacity so the window drawn over the backdrop is not dimmed as well.
            ColorHelper.ResetOpacity();

            if (isBigWindow)
			{
				// The controls flag only matters for big windows and is ignored on small alerts.
				if (isControlsWindow)
				{
					DrawControlsWindow();
				}
				else
				{
					DrawBigWindow();
				}
			} else if (isConfirmation)
			{
                // Profile.Pilot is read only when a pilot exists, because NoPilots is tested
                // first.
                if (!Profile.NoPilots && Profile.Pilot.NoHelicopters)
                {
                    NeedToExtendButtonRegion = true;
                }

                Draw.DrawConfirmation(OnOkClick, null, OnCancelClick, null, title, message, true, true);

                NeedToExtendButtonRegion = false;

                // A click anywhere on the screen cancels a confirmation.
                if (hideOnClick)
                    ButtonHelper.Button(rectFull, OnCancelClick, null, null, null, true, true, null);
            }
			else
			{
                Draw.DrawConfirmation(OnOkClick, null, onCancelClick, null, title, message);

                // On a notification, a click anywhere counts as OK.
                if (hideOnClick)
                    ButtonHelper.Button(rectFull, OnOkClick, null, null, null, true, true, null);
			}//if
		}//if shouldDraw
	}//OnGui

    private static void DrawBigWindow()
    {
        // Moves the buttons up by 123 against the main-window offsets. DrawControlsWindow uses the
        // same 123 as a literal.
        int MainWindowTextureOffset = 123; 

        DrawMainWindowMini(title);
        DrawWindowBackgroundAndText();

        string rightButtonText = isConfirmation
                                     ? LocalizationManager.ToLocalizedString(LocalizationKey.Yes)
                                     : LocalizationManager.ToLocalizedString(LocalizationKey.Ok);
        Draw.DrawRightButtonOnAnyWindow(OnOkClick, null, rightButtonText, 120, 63,
                              Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom,
                              Consts.MainWindowRightButtonLeftOffset, Consts.MainWindowRightButtonTopOffset - MainWindowTextureOffset,
                              TextAnchor.UpperCenter);

        if (drawAdditionalButtons)
        {
            Draw.DrawFacebookButton(true, -MainWindowTextureOffset);
            Draw.DrawSiteButton(true, -MainWindowTextureOffset);
            Draw.DrawFaqButton(true, -MainWindowTextureOffset);
        }

        if (isConfirmation)
        {
            string leftButtonText = isConfirmation
                                     ? LocalizationManager.ToLocalizedString(LocalizationKey.No)
                                     : LocalizationManager.ToLocalizedString(LocalizationKey.Cancel);

            Draw.DrawRightLeftButtonOnAnyWindow(OnCancelClick, parametersCancel, leftButtonText, 120, 63,
                            Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom,
                            Consts.MainWindowRightLeftButtonLeftOffset, Consts.MainWindowRightButtonTopOffset - MainWindowTextureOffset,
                            TextAnchor.UpperCenter);
        }

        if (drawCheckBox)
        {
            // Shows the current checkBoxValue. OnCheckBoxClick flips it, and OnOkClick hands the
            // value to the OK callback.
            Draw.DrawCheckBox(checkBoxValue, checkBoxLabel, 145, 417, OnCheckBoxClick, null,
                              Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom, true); 
        }
    }

    private static void OnCheckBoxClick(object[] objects)
    {
        checkBoxValue = !checkBoxValue;
    }

    private static void DrawControlsWindow()
    {
        DrawMainWindowMini(title);
        DrawWindowBackground();

        Draw.DrawRightButtonOnAnyWindow(OnOkClick, null, LocalizationManager.ToLocalizedString(LocalizationKey.Ok), 120, 63, 
                              Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom, 
                              Consts.MainWindowRightButtonLeftOffset, Consts.MainWindowRightButtonTopOffset - 123, 
                              TextAnchor.UpperCenter);
    }

	/// <summary>
	/// Draws the mini window frame at 120,140 at its texture's own size. The caption is skipped for
	/// a null or empty label and sits at top 84.
	/// </summary>
	public static void DrawMainWindowMini(string label = null)
	{
		// Define the GUI positions    
		Texture menuMainWindowMini = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuMainWindowMini"];
		int left = 120;
		int top = 140;

		int width = menuMainWindowMini.width;
		int height = menuMainWindowMini.height;
		Rect windowRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, height,
				Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom);

		GUI.DrawTexture(windowRect, menuMainWindowMini);

		int topCaption = 77;

		if (!string.IsNullOrEmpty(label))
		{
            Draw.DrawWindowCaption(label, false, false, topCaption + 7, width: 70f);
		}
	}

    private static void DrawWindowBackgroundAndText()
    {
        // Draw description
        Rect textRect = DrawWindowBackground();

        FontHelper.SetFontSize(FontSize.Pt30);
        GUIStyle labelStyle = StyleHelper.LabelStyle;
        labelStyle.alignment = TextAnchor.MiddleCenter;
        labelStyle.normal.textColor = ColorHelper.AlmostWhiteColor;
        LabelHelper.GuiLabel(textRect, message, labelStyle);
    }

    /// <summary>
    /// Returns the rectangle it filled, so the caller can lay the message over the same area.
    /// </summary>
    private static Rect DrawWindowBackground()
    {
        Texture background = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuDescriptionBack"];

        Rect textRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 135, 195,
            Consts.MainWindowWidth - 25, 255, Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom);
        GUI.DrawTexture(textRect, background);
        
        return textRect;
    }

    /// <summary>
    /// Only stops drawing. No callback runs, and the timer and check box keep their values.
    /// </summary>
    public static void RemoveAlert()
    {
        shouldDraw = false;
    }

    public static bool Update()
    {
        bool stopMenuState = false;

        // Input is ignored in these cases: the controller-instruction screen is up, a mobile OS
        // has no known pad, no alert is shown, or GuiMenuMain reports Enter pressed.
        if (!AppleControllerInstruction.IsActive && (!Version.IsMobileOs || GameControllerApple.IsConnected || JoystickGameController.IsHasKnowPads) && shouldDraw && !GuiMenuMain.IsEnterKeyPressed)
        {
            // True on every frame a confirm or cancel key is held, not only the first one, and
            // regardless of the actions below.
            if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter) 
                || (GameControllerApple.IsConnected && (GameControllerApple.IsButtonY || GameControllerApple.IsButtonX)) 
                || (JoystickGameController.IsHasKnowPads && (JoystickGameController.isDown(ControllerButtons.BUTY) || JoystickGameController.isDown(ControllerButtons.BUTX))))
            {
                stopMenuState = true;
            }

            // Escape and Y act on the press frame. They cancel a confirmation but confirm a
            // notification, which has no cancel path.
            if (Input.GetKeyDown(KeyCode.Escape) || (GameControllerApple.IsConnected && GameControllerApple.IsButtonY) || (JoystickGameController.IsHasKnowPads && JoystickGameController.isPressed(ControllerButtons.BUTY)))
            {
                if (isConfirmation)
                    OnCancelClick(null);
                else
                    OnOkClick(null);
            }

            // Return and keypad Enter act on their release frame. X also leads to OK.
            if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) ||
                (GameControllerApple.IsConnected && GameControllerApple.IsButtonX) ||
                (JoystickGameController.IsHasKnowPads && JoystickGameController.isPressed(ControllerButtons.BUTX)))
            {
                OnOkClick(null);
            }
        }//if

        if (isAutoHide && shouldDraw)
        {
            
            // The timer only runs outside the game, or in the game while its GUI object is active.
            if ((!DialogsHelper.IsInGame) || (GameContent.Instance != null && GameContent.Instance.GuiObject != null && GameContent.Instance.GuiObject.active))
            {
                if (isBigWindow)
                {
                    Draw.UpdateDescriptionSlider();
                }

                // Unscaled time keeps the countdown independent of the game's time scale.
                timeToHidePositive -= Time.unscaledDeltaTime;

                if (timeToHidePositive < 0) //hide
                {
                    // Expiry hides the alert, parks the timer and ends auto-hide before running
                    // the cancel path, so the cancel callback finds the alert already closed.
                    shouldDraw = false;
                    timeToHidePositive = 1000000;
                    isAutoHide = false;
                    OnCancelClick(null);
                }
            }//if
        }//if
        return stopMenuState;
    }

    public static void DontHideOnFirstClick()
    {
        dontHideOnFirstClick = true;
    }

    /// <summary>
    /// After DontHideOnFirstClick, a close only uses up that flag. Otherwise it stops drawing,
    /// parks the timer and resets the check box to true for the next alert.
    /// </summary>
    public static void Hide(object[] objects)
    {
        if (!dontHideOnFirstClick)
        {
            shouldDraw = false;
            timeToHidePositive = 1000000;
            checkBoxValue = true;
        }
        else
        {
            dontHideOnFirstClick = false;
        }
        
    }

    /// <summary>
    /// Ignores its argument and always passes the stored parameters. Hide runs even when there is
    /// no callback.
    /// </summary>
    private static void OnCancelClick(object[] objects)
	{
		if (onCancelClick != null)
		{
			onCancelClick(parametersCancel);
		}//if
		Hide(null);
	}

	private static void OnOkClick(object[] objects)
	{
		if (onOkClick != null)
		{
            // The check box's value goes after the alert's own parameters on each click, which
            // stay as they were given.
            object[] parameters = parametersOk;
            // Example: parametersOk {5} with the box unticked gives {5, false}. Null parameters
            // give {false}.
            if (drawCheckBox)
            {
                List<object> list = parametersOk != null ? new List<object>(parametersOk) : new List<object>();
                list.Add(checkBoxValue);
                parameters = list.ToArray();
            }

			onOkClick(parameters);
		}//if
		Hide(null);
	}//OnOkClick
	
}
