using Assets.Scripts.Localization;
using Assets.Scripts.Utils;
using UnityEngine;

/// <summary>
/// The loading screen, shown while PlayerFactory goes through the Loading level to the level
/// to load (CommonGameObject draws it while its GUI is on), and, on touch devices without a
/// pad, the calibration screen after a map has loaded (GameContent draws it): the player holds
/// the device as for flying and touches the screen.
/// </summary>
public static class GuiMenuLoadingLevel
{
	public const string BackgroundTexture = "GUI/Textures/Loading/LoadingBackground";
	public const string TournamentBackgroundTexture = "GUI/Textures/Loading/LoadingTournamentBackground";

	public static Level LevelToLoad { get; set; }

	/// <summary>The text under the picture: the mission's description or a hint.</summary>
	public static string Description { get; set; }

	public static bool ClickEnabled { get; set; }

	public static bool IsOnline { get; set; }

	/// <summary>The tournament background, when the player goes back to the tournaments.</summary>
	public static bool NeedToDrawTournamentBack { get; set; }

	/// <summary>The loading screen is up (CommonGameObject's GUI is on).</summary>
	public static bool IsShowing { get; set; }

	/// <summary>A level is loading, or its loading screen is still up.</summary>
	public static bool IsLoading
	{
		get { return IsShowing || Application.isLoadingLevel; }
	}

	/// <summary>
	/// A loaded map waits for the calibration: touch devices steer by tilting, so the device's
	/// position is taken before the first flight, unless a pad steers.
	/// </summary>
	public static bool NeedToCalibrate
	{
		get
		{
			return Version.IsMobileOs && !JoystickGameController.IsHasKnowPads && !GameControllerApple.IsConnected
				   && CommonGameObject.Instance != null && !CommonGameObject.Instance.IsCalibrated
				   && GameContent.Instance != null && !IsShowing;
		}
	}

	public static void OnGui()
	{
		Texture background = CommonGameObject.Instance.LoadingLevelTextures[NeedToDrawTournamentBack ? TournamentBackgroundTexture : BackgroundTexture];
		Rect fullScreen = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndSize, 0, 0, DeviceMultipliers.DefaultWidth, DeviceMultipliers.DefaultHeight, RectHelper.NoAnchor, RectHelper.NoAnchor);
		GUI.DrawTexture(fullScreen, background);

		GUIStyle style = StyleHelper.LabelStyle;
		style.alignment = TextAnchor.MiddleCenter;
		style.normal.textColor = ColorHelper.AlmostWhiteColor;
		FontHelper.SetFontSize(FontSize.Pt24);
		Rect textRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 130, 420, 700, 160, 480, 640);

		if (NeedToCalibrate)
		{
			LabelHelper.GuiLabel(textRect, LocalizationManager.ToLocalizedString(LocalizationKey.TutorialCalibate), style);
			ButtonHelper.Button(fullScreen, OnCalibrateClick);
		}
		else if (!string.IsNullOrEmpty(Description))
		{
			LabelHelper.GuiLabel(textRect, Description, style);
		}
	}

	/// <summary>The device's position is taken; the game goes on.</summary>
	private static void OnCalibrateClick()
	{
		CommonGameObject.Instance.IsCalibrated = true;
		GameContent.Instance.HidePausedDialog();
	}
}
