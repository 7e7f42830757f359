using System;
using System.Collections.Generic;
using Assets.Scripts.MManager;
using Irrelevant.Assets.Scripts.GUI;
using Irrelevant.Assets.Scripts.GUI.Elements;
using Irrelevant.Assets.Scripts.World.Players;
using Irrelevant.Assets.Scripts.World.Projectile;
using UnityEngine;

/// <summary>
/// The in-game HUD and the player's controls, one per map level (Instance).
/// Controls: on a desktop the keyboard and mouse (W/S or the up/down arrows fly forward and back,
/// A/D or the left/right arrows and the mouse turn, Q/E strafe, Space/Left Shift climb and
/// descend, the mouse moves the camera up and down; the left, right and middle mouse buttons fire
/// the gun, the rockets and the homing missile; R uses the active item, F fires the decoys (IRCM),
/// C changes the view, B looks back); on a phone or tablet the tilt of the device (after
/// calibration on the map's calibration screen, or with the HUD's button while the tutorial asks
/// for it) and on-screen buttons. The pause button is on the HUD on every platform.
/// HUD: crosshair with the target lock, speed, height and energy bars, round clock, countdown,
/// lives, kill feed and chat lines, missile alarm, height warning, bullet holes, the homing
/// missile's aim marker and a tutorial target marker; the rating bars, radar and enemy markers are
/// GuiPlayersRating's, which this class owns and feeds. It also draws the running mission's GUI
/// (MissionManager.DrawGUI).
/// </summary>
public class GuiManager : UnityBehaviour
{
	private const float DesignWidth = 960f;
	private const float DesignHeight = 640f;
	private const float DefaultMessageSeconds = 3f;
	private const int MaxMessages = 5;
	private const int MaxBulletHoles = 8;
	private const float LowHealthShare = 0.25f;
	private const float MouseTurnSensitivity = 0.1f;
	private const float MouseLookSensitivity = 0.05f;
	private const float TiltSensitivity = 2.5f;
	private const float CountdownShownSeconds = 1.1f;
	private const float RocketAlarmBlinkSeconds = 0.25f;

	/// <summary>
	/// The tutorial stage from which the weapon controls and the crosshair are shown.
	/// </summary>
	private const int WeaponsLearningStage = 5;

	private static readonly Color NormalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	private static readonly Color LockedColor = new Color(0.6f, 0.1f, 0.1f, 0.6f);

	private static CameraState cameraView = CameraState.ThirdPerson;
	private static bool isCalibrated;
	private static Vector3 neutralAcceleration;

	private readonly GuiPlayersRating playersRating = new GuiPlayersRating();
	private readonly List<GuiLabel> messageLabels = new List<GuiLabel>();
	private readonly List<float> messageTimes = new List<float>();
	private readonly List<GuiImage> bulletHoles = new List<GuiImage>();

	private GuiImage crossHair;
	private GuiSlider speedBar;
	private GuiSlider heightBar;
	private GuiLabel speedLabel;
	private GuiLabel heightLabel;
	private GuiSlider energyBar;
	private GuiLabel timerLabel;
	private GuiLabel countdownLabel;
	private GuiLabel livesLabel;
	private GuiImage rocketAlarm;
	private GuiImage maxHeightWarning;
	private GuiImage autoAimMarker;
	private GuiImage targetMarker;

	private GuiButton pauseButton;
	private GuiButton fireBulletButton;
	private GuiButton fireRocketButton;
	private GuiButton fireAutoAimingRocketButton;
	private GuiButton activesButton;
	private GuiButton ircmButton;
	private GuiButton cameraButton;
	private GuiButton backCameraButton;
	private GuiButton upButton;
	private GuiButton downButton;
	private GuiButton calibrateButton;

	private bool hudVisible = true;
	private bool crossHairVisibility = true;
	private bool isTargetLocked;
	private bool showMaxHeight;
	private bool showRocketAlarm;
	private bool showTimer;
	private bool isLowHealthPlaying;
	private bool wasLevelCalibrated;
	private float countdownSetTime = float.MinValue;
	private int learningStage = int.MaxValue;
	private Helicopter autoAimTarget;
	private float autoAimFill;
	private bool isAutoAimLocked;
	private GuiTarget guiTarget;

	/// <summary>
	/// Raised when the player has calibrated the tilt controls (phones and tablets).
	/// </summary>
	public event EventHandler OnCalibrate;

	public static GuiManager Instance { get; private set; }

	/// <summary>
	/// Screen pixels per design pixel: the HUD is laid out for a 960 x 640 screen.
	/// </summary>
	public float Scale
	{
		get { return Mathf.Min(Screen.width / DesignWidth, Screen.height / DesignHeight); }
	}

	/// <summary>
	/// The view the player flies with; it stays chosen for the rest of the run.
	/// </summary>
	public CameraState CameraView
	{
		get { return cameraView; }
	}

	public bool CrossHairVisibility
	{
		get { return crossHairVisibility; }
		set { crossHairVisibility = value; }
	}

	/// <summary>
	/// The HUD's pause button was pressed in this frame.
	/// </summary>
	public bool IsPauseMenuPressed
	{
		get { return pauseButton != null && pauseButton.IsClicked; }
	}

	/// <summary>
	/// The view is turned to look behind while held.
	/// </summary>
	public bool IsBackCamera
	{
		get { return Version.IsMobileOs ? IsHeld(backCameraButton) : Input.GetKey(KeyCode.B); }
	}

	public bool IsFireBulletPressed
	{
		get { return Version.IsMobileOs ? IsHeld(fireBulletButton) : Input.GetMouseButton(0); }
	}

	public bool IsFireRocketPressed
	{
		get { return Version.IsMobileOs ? IsHeld(fireRocketButton) : Input.GetMouseButton(1); }
	}

	public bool IsFireAutoAimingRocketPressed
	{
		get { return Version.IsMobileOs ? IsHeld(fireAutoAimingRocketButton) : Input.GetMouseButton(2); }
	}

	public bool IsActivesPressed
	{
		get { return Version.IsMobileOs ? IsHeld(activesButton) : Input.GetKey(KeyCode.R); }
	}

	public bool IsFireIRCMPressed
	{
		get { return Version.IsMobileOs ? IsHeld(ircmButton) : Input.GetKey(KeyCode.F); }
	}

	/// <summary>
	/// Forward (1) to backward (-1): the keys, or on a phone the forward tilt, measured from the
	/// calibrated position when useCalibration is set.
	/// </summary>
	public float GetAxisZ(bool useCalibration)
	{
		if (Version.IsMobileOs)
		{
			return Mathf.Clamp(-Tilt(useCalibration).y * TiltSensitivity, -1f, 1f);
		}
		return Input.GetAxis("Vertical");
	}

	/// <summary>
	/// Strafe right (1) or left (-1), desktop only (E and Q).
	/// </summary>
	public float GetAxisX()
	{
		if (Version.IsMobileOs)
		{
			return 0f;
		}
		return KeyAxis(KeyCode.E, KeyCode.Q);
	}

	/// <summary>
	/// Climb (1) or descend (-1): Space and Left Shift, or the up and down buttons.
	/// </summary>
	public float GetAxisY(bool useCalibration)
	{
		if (Version.IsMobileOs)
		{
			return (IsHeld(upButton) ? 1f : 0f) - (IsHeld(downButton) ? 1f : 0f);
		}
		return KeyAxis(KeyCode.Space, KeyCode.LeftShift);
	}

	/// <summary>
	/// This frame's change of the camera's pitch, from the mouse (desktop only).
	/// </summary>
	public float GetAxisVerticalCamera()
	{
		if (Version.IsMobileOs)
		{
			return 0f;
		}
		return -Input.GetAxis("Mouse Y") * MouseLookSensitivity;
	}

	/// <summary>
	/// Turn right (1) or left (-1): the keys and the mouse, or on a phone the sideways tilt.
	/// </summary>
	public float GetAxisRotation()
	{
		if (Version.IsMobileOs)
		{
			return Mathf.Clamp(Tilt(true).x * TiltSensitivity, -1f, 1f);
		}
		return Mathf.Clamp(Input.GetAxis("Horizontal") + Input.GetAxis("Mouse X") * MouseTurnSensitivity, -1f, 1f);
	}

	/// <summary>
	/// Makes a HUD element of type T (from the prefab at prefabPath, when given) under this HUD and
	/// sets it up from the parameters.
	/// </summary>
	public void InitGuiElement<T>(out T element, GuiElementInitParameters parameters, string prefabPath = null) where T : GuiImage
	{
		GameObject elementObject;
		if (string.IsNullOrEmpty(prefabPath))
		{
			elementObject = new GameObject(typeof(T).Name);
		}
		else
		{
			elementObject = (GameObject)Instantiate(Resources.Load(prefabPath, typeof(GameObject)));
		}
		elementObject.transform.parent = Transform;
		element = elementObject.GetComponent<T>();
		if (element == null)
		{
			element = elementObject.AddComponent<T>();
		}
		element.Init(parameters, Scale);
	}

	/// <summary>
	/// Shows a line of the kill feed or chat for a few seconds, in white.
	/// </summary>
	public void AddMessage(string message)
	{
		AddMessage(message, Color.white, DefaultMessageSeconds);
	}

	/// <summary>
	/// Shows a line of the kill feed or chat for the given seconds; the newest line is at the
	/// bottom, and only the last MaxMessages are kept.
	/// </summary>
	public void AddMessage(string message, Color color, float seconds)
	{
		if (messageLabels.Count == MaxMessages)
		{
			Destroy(messageLabels[0].gameObject);
			messageLabels.RemoveAt(0);
			messageTimes.RemoveAt(0);
		}
		GuiLabel label;
		InitGuiElement(out label, new GuiElementInitParameters { Align = new Vector2(0.5f, 1f), TextColor = color });
		label.Text = message;
		messageLabels.Add(label);
		messageTimes.Add(Time.unscaledTime + seconds);
		PlaceMessages();
	}

	public void HideGuiElements()
	{
		hudVisible = false;
		playersRating.Visible = false;
		RefreshVisibility();
	}

	public void ShowGuiElements()
	{
		hudVisible = true;
		playersRating.Visible = true;
		RefreshVisibility();
	}

	/// <summary>
	/// The tournament's countdown to the start, shown big while it is being set (each frame).
	/// </summary>
	public void SetCountdown(string text)
	{
		countdownLabel.Text = text;
		countdownSetTime = Time.unscaledTime;
	}

	public void ShowTimer(bool isShown)
	{
		showTimer = isShown;
	}

	/// <summary>
	/// The round clock: the seconds left, shown as minutes and seconds.
	/// </summary>
	public void SetTimer(int seconds)
	{
		seconds = Mathf.Max(0, seconds);
		timerLabel.Text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
	}

	public void SetLivesText(string text)
	{
		livesLabel.Text = text;
	}

	/// <summary>
	/// A hole or crack on the screen where the own helicopter was hit; it stays until the next
	/// respawn (ClearAllHoles). Decoy (IRCM) hits leave none.
	/// </summary>
	public void AddBulletHole(ProjectileType projectileType)
	{
		if (projectileType == ProjectileType.Ircm)
		{
			return;
		}
		if (bulletHoles.Count == MaxBulletHoles)
		{
			Destroy(bulletHoles[0].gameObject);
			bulletHoles.RemoveAt(0);
		}
		GuiImage hole;
		var position = new Vector2(UnityEngine.Random.Range(-0.4f, 0.4f) * DesignWidth, UnityEngine.Random.Range(-0.4f, 0.4f) * DesignHeight);
		var texturePath = projectileType == ProjectileType.Bullet ? "Textures/ggui bullet hole" : "Textures/ggui rocket hole";
		InitGuiElement(out hole, new GuiElementInitParameters { TexturePath = texturePath, Position = position });
		hole.Visible = hudVisible;
		bulletHoles.Add(hole);
	}

	public void ClearAllHoles()
	{
		foreach (var hole in bulletHoles)
		{
			if (hole != null)
			{
				Destroy(hole.gameObject);
			}
		}
		bulletHoles.Clear();
	}

	/// <summary>
	/// Shows the height warning, stronger the nearer the helicopter is to the ceiling (0 to 1).
	/// </summary>
	public void SetMaxHeightDistance(float nearness)
	{
		showMaxHeight = true;
		var color = NormalColor;
		color.a = 0.5f * Mathf.Clamp01(nearness);
		maxHeightWarning.SetTextureColor(color);
	}

	public void ShowMaxHeight(bool isShown)
	{
		showMaxHeight = isShown;
	}

	public void ShowRocketAlarm(bool isShown)
	{
		showRocketAlarm = isShown;
	}

	/// <summary>
	/// The energy bar (0 to 1).
	/// </summary>
	public void UpdateEnergyIndicator(float energy)
	{
		energyBar.Slider = Mathf.Clamp01(energy);
	}

	/// <summary>
	/// The speed and height bars beside the crosshair (0 to 1) and their values.
	/// </summary>
	public void UpdateCrossHairIndicators(float speedShare, float heightShare, float height, float speed)
	{
		speedBar.Slider = Mathf.Clamp01(speedShare);
		heightBar.Slider = Mathf.Clamp01(heightShare);
		speedLabel.Text = Mathf.RoundToInt(speed).ToString();
		heightLabel.Text = Mathf.RoundToInt(height).ToString();
	}

	/// <summary>
	/// The crosshair turns red while it is locked on a target.
	/// </summary>
	public void UpdateCrossHairTargetLocked(bool isLocked)
	{
		isTargetLocked = isLocked;
	}

	/// <summary>
	/// The homing missile's aim marker on the target (none when null): it closes in as the lock
	/// nears (fill runs from 1 to 0) and turns red once locked.
	/// </summary>
	public void UpdateAutoAimPosition(Helicopter target, float fill, bool isLocked)
	{
		autoAimTarget = target;
		autoAimFill = fill;
		isAutoAimLocked = isLocked;
	}

	/// <summary>
	/// Marks a target on the screen (the tutorial's bot); null removes the mark.
	/// </summary>
	public void SetGuiTarget(GuiTarget target)
	{
		guiTarget = target;
	}

	/// <summary>
	/// In the tutorial: the HUD of this stage and the earlier ones only (the weapons come at stage
	/// WeaponsLearningStage).
	/// </summary>
	public void ShowLearningGUIElements(int stage)
	{
		learningStage = stage;
		RefreshVisibility();
	}

	public void SetShowTeamColors(bool isShown)
	{
		playersRating.IsShowTeams = isShown;
	}

	public void UpdateRatingTable(List<KeyValuePair<int, RatingRecord>> rating)
	{
		playersRating.UpdateRatingTable(rating);
	}

	/// <summary>
	/// The radar points of the helicopters (by team in a mission, by player otherwise).
	/// </summary>
	public void UpdateRadar(List<Helicopter> helicopters)
	{
		if (Options.GameType == GameType.Mission)
		{
			playersRating.UpdateRadarMission(helicopters);
		}
		else
		{
			playersRating.UpdateRadar(helicopters);
		}
	}

	/// <summary>
	/// The markers over the visible enemies (by team in a mission, by player otherwise); none
	/// while the HUD is hidden (the pause pages, the round's end).
	/// </summary>
	public void UpdateEnemyIndicators(List<Helicopter> helicopters)
	{
		if (!hudVisible)
		{
			helicopters = new List<Helicopter>();
		}
		if (Options.GameType == GameType.Mission)
		{
			playersRating.UpdateEnemyIndicatorsInMission(helicopters);
		}
		else
		{
			playersRating.UpdateEnemyIndicators(helicopters);
		}
	}

	/// <summary>
	/// The radar points of the mission's actors.
	/// </summary>
	public void UpdateActorsRadar(List<MActor> actors)
	{
		playersRating.UpdateRadarActorsMission(actors);
	}

	protected override void Awake()
	{
		Instance = this;
		wasLevelCalibrated = IsLevelCalibrated();
		CreateHud();
		playersRating.Init(Scale);
	}

	protected override void Update()
	{
		if ((!Version.IsMobileOs && Input.GetKeyDown(KeyCode.C)) || IsClicked(cameraButton))
		{
			ChangeCameraView();
		}
		// The tilt is calibrated on the map's calibration screen, or again with the HUD's button
		// while the tutorial asks for it.
		bool isLevelCalibrated = IsLevelCalibrated();
		if ((isLevelCalibrated && !wasLevelCalibrated) || IsClicked(calibrateButton))
		{
			Calibrate();
		}
		wasLevelCalibrated = isLevelCalibrated;

		RemoveOldMessages();
		UpdateLowHealthSound();
		RefreshVisibility();
		PlaceMarkers();

		playersRating.UpdateEnemyIndicatorsPosition();
		playersRating.UpdateRadarPosition();
		playersRating.UpdateActorsRadarPosition();
	}

	protected void OnGUI()
	{
		if (MissionManager.Instance != null && MissionManager.Instance.Enabled)
		{
			MissionManager.Instance.DrawGUI();
		}
	}

	protected void OnDestroy()
	{
		if (isLowHealthPlaying)
		{
			AudioManager.StopPlayLoop(AudioEvent.LowHealth);
		}
		if (Instance == this)
		{
			Instance = null;
		}
	}

	private static bool IsHeld(GuiButton button)
	{
		return button != null && button.IsPressed;
	}

	private static bool IsClicked(GuiButton button)
	{
		return button != null && button.IsClicked;
	}

	private static bool IsLevelCalibrated()
	{
		return CommonGameObject.Instance != null && CommonGameObject.Instance.IsCalibrated;
	}

	private static float KeyAxis(KeyCode plus, KeyCode minus)
	{
		return (Input.GetKey(plus) ? 1f : 0f) - (Input.GetKey(minus) ? 1f : 0f);
	}

	/// <summary>
	/// The device's tilt, from the calibrated position when asked (and calibrated).
	/// </summary>
	private static Vector3 Tilt(bool useCalibration)
	{
		var acceleration = Input.acceleration;
		if (useCalibration && isCalibrated)
		{
			acceleration -= neutralAcceleration;
		}
		return acceleration;
	}

	/// <summary>
	/// Takes the device's present tilt as the rest position of the tilt controls.
	/// </summary>
	private void Calibrate()
	{
		neutralAcceleration = Input.acceleration;
		isCalibrated = true;
		if (OnCalibrate != null)
		{
			OnCalibrate(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Third person, then the nose view, then the cockpit; the own helicopter shows its body only in
	/// third person and its cockpit only in the cockpit.
	/// </summary>
	private void ChangeCameraView()
	{
		cameraView = (CameraState)(((int)cameraView + 1) % 3);
		var helicopter = PlayerFactory.GetMineHelicopter();
		if (helicopter != null && helicopter.Model != null)
		{
			helicopter.Model.ShowHelicopterBody(cameraView == CameraState.ThirdPerson);
			helicopter.Model.ShowHelicopterCockpit(cameraView == CameraState.InCockpit);
		}
	}

	private void CreateHud()
	{
		var centre = new Vector2(0.5f, 0.5f);
		InitGuiElement(out crossHair, new GuiElementInitParameters { TexturePath = "Textures/ggui crosshair", Align = centre });
		InitGuiElement(out speedBar, new GuiElementInitParameters { TexturePath = "Textures/ggui speed", Align = centre, Position = new Vector2(0f, -60f), Width = 100, Height = 6 });
		InitGuiElement(out heightBar, new GuiElementInitParameters { TexturePath = "Textures/ggui height", Align = centre, Position = new Vector2(0f, -72f), Width = 100, Height = 6 });
		InitGuiElement(out speedLabel, new GuiElementInitParameters { Align = centre, TextPosition = new Vector2(-60f, -60f), TextAnchor = TextAnchor.MiddleRight, FontPath = Irrelevant.Assets.Scripts.GUI.Font.Gost24 });
		InitGuiElement(out heightLabel, new GuiElementInitParameters { Align = centre, TextPosition = new Vector2(-60f, -72f), TextAnchor = TextAnchor.MiddleRight, FontPath = Irrelevant.Assets.Scripts.GUI.Font.Gost24 });
		InitGuiElement(out energyBar, new GuiElementInitParameters { TexturePath = "Textures/ggui energy", Align = new Vector2(0.5f, 0f), Position = new Vector2(0f, 40f), Width = 200, Height = 10 });
		InitGuiElement(out timerLabel, new GuiElementInitParameters { Align = new Vector2(0.5f, 1f), TextPosition = new Vector2(0f, -20f), FontPath = Irrelevant.Assets.Scripts.GUI.Font.Gost24 });
		InitGuiElement(out countdownLabel, new GuiElementInitParameters { Align = centre, TextPosition = new Vector2(0f, 100f), FontPath = Irrelevant.Assets.Scripts.GUI.Font.Gost24 });
		InitGuiElement(out livesLabel, new GuiElementInitParameters { Align = new Vector2(0.5f, 1f), TextPosition = new Vector2(0f, -45f), FontPath = Irrelevant.Assets.Scripts.GUI.Font.Gost24 });
		InitGuiElement(out rocketAlarm, new GuiElementInitParameters { TexturePath = "Textures/ggui rocket alarm", Align = centre, Position = new Vector2(0f, 120f) });
		InitGuiElement(out maxHeightWarning, new GuiElementInitParameters { TexturePath = "Textures/ggui max height", Align = new Vector2(0.5f, 1f), Position = new Vector2(0f, -100f) });
		InitGuiElement(out autoAimMarker, new GuiElementInitParameters { TexturePath = "Textures/ggui autoaim" });
		InitGuiElement(out targetMarker, new GuiElementInitParameters { TexturePath = "Textures/ggui tutorial target" });
		SetTimer(0);

		var topRight = new Vector2(1f, 1f);
		InitGuiElement(out pauseButton, new GuiElementInitParameters { TexturePath = "Textures/ggui pause", Align = topRight, Position = new Vector2(-40f, -40f) });
		if (Version.IsMobileOs)
		{
			var bottomRight = new Vector2(1f, 0f);
			var bottomLeft = new Vector2(0f, 0f);
			InitGuiElement(out fireBulletButton, new GuiElementInitParameters { TexturePath = "Textures/ggui button gun", Align = bottomRight, Position = new Vector2(-80f, 80f) });
			InitGuiElement(out fireRocketButton, new GuiElementInitParameters { TexturePath = "Textures/ggui button rocket", Align = bottomRight, Position = new Vector2(-180f, 80f) });
			InitGuiElement(out fireAutoAimingRocketButton, new GuiElementInitParameters { TexturePath = "Textures/ggui button missile", Align = bottomRight, Position = new Vector2(-80f, 180f) });
			InitGuiElement(out activesButton, new GuiElementInitParameters { TexturePath = "Textures/ggui button active", Align = bottomRight, Position = new Vector2(-180f, 180f) });
			InitGuiElement(out ircmButton, new GuiElementInitParameters { TexturePath = "Textures/ggui button ircm", Align = bottomRight, Position = new Vector2(-280f, 80f) });
			InitGuiElement(out cameraButton, new GuiElementInitParameters { TexturePath = "Textures/ggui button camera", Align = topRight, Position = new Vector2(-110f, -40f) });
			InitGuiElement(out backCameraButton, new GuiElementInitParameters { TexturePath = "Textures/ggui button back camera", Align = topRight, Position = new Vector2(-180f, -40f) });
			InitGuiElement(out upButton, new GuiElementInitParameters { TexturePath = "Textures/ggui button up", Align = bottomLeft, Position = new Vector2(60f, 180f) });
			InitGuiElement(out downButton, new GuiElementInitParameters { TexturePath = "Textures/ggui button down", Align = bottomLeft, Position = new Vector2(60f, 80f) });
			InitGuiElement(out calibrateButton, new GuiElementInitParameters { TexturePath = "Textures/ggui button calibrate", Align = topRight, Position = new Vector2(-40f, -110f) });
		}
		RefreshVisibility();
	}

	/// <summary>
	/// Shows each HUD element as the HUD's state says.
	/// </summary>
	private void RefreshVisibility()
	{
		if (crossHair == null)
		{
			return;
		}
		bool weapons = hudVisible && learningStage >= WeaponsLearningStage;
		crossHair.Visible = weapons && crossHairVisibility;
		crossHair.SetTextureColor(isTargetLocked ? LockedColor : NormalColor);
		speedBar.Visible = hudVisible;
		heightBar.Visible = hudVisible;
		speedLabel.Visible = hudVisible;
		heightLabel.Visible = hudVisible;
		energyBar.Visible = weapons;
		timerLabel.Visible = hudVisible && showTimer;
		countdownLabel.Visible = Time.unscaledTime - countdownSetTime < CountdownShownSeconds;
		livesLabel.Visible = hudVisible;
		rocketAlarm.Visible = hudVisible && showRocketAlarm && (int)(Time.unscaledTime / RocketAlarmBlinkSeconds) % 2 == 0;
		maxHeightWarning.Visible = hudVisible && showMaxHeight;
		foreach (var label in messageLabels)
		{
			label.Visible = hudVisible;
		}
		foreach (var hole in bulletHoles)
		{
			hole.Visible = hudVisible;
		}
		pauseButton.Visible = hudVisible;
		if (Version.IsMobileOs)
		{
			fireBulletButton.Visible = weapons;
			fireRocketButton.Visible = weapons;
			fireAutoAimingRocketButton.Visible = weapons;
			activesButton.Visible = weapons;
			ircmButton.Visible = weapons;
			cameraButton.Visible = hudVisible;
			backCameraButton.Visible = hudVisible;
			upButton.Visible = hudVisible;
			downButton.Visible = hudVisible;
			calibrateButton.Visible = hudVisible && OnCalibrate != null;
		}
	}

	/// <summary>
	/// Puts the aim marker and the target mark over their helicopter or object, if it is in front
	/// of the camera.
	/// </summary>
	private void PlaceMarkers()
	{
		var camera = Camera.main;
		bool showAim = false;
		if (camera != null && hudVisible && autoAimTarget != null && autoAimTarget.Model != null && autoAimTarget.Model.Body != null)
		{
			var screenPosition = camera.WorldToScreenPoint(autoAimTarget.Model.Body.position);
			if (screenPosition.z > 0f)
			{
				showAim = true;
				autoAimMarker.SetAbsolutePosition(screenPosition, Scale * (1f + autoAimFill));
				autoAimMarker.SetTextureColor(isAutoAimLocked ? LockedColor : NormalColor);
			}
		}
		autoAimMarker.Visible = showAim;

		bool showTarget = false;
		if (camera != null && hudVisible && guiTarget != null && guiTarget.Target != null)
		{
			var screenPosition = camera.WorldToScreenPoint(guiTarget.Target.position);
			if (screenPosition.z > 0f)
			{
				showTarget = true;
				targetMarker.SetAbsolutePosition(screenPosition, Scale);
				targetMarker.SetTextureColor(guiTarget.IsFriendly ? new Color(0.1f, 0.6f, 0.1f, 0.5f) : LockedColor);
			}
		}
		targetMarker.Visible = showTarget;
	}

	private void PlaceMessages()
	{
		for (int i = 0; i < messageLabels.Count; i++)
		{
			messageLabels[i].SetLabelPosition(new Vector2(0f, -70f - 22f * i), new Vector2(0.5f, 1f), Scale);
		}
	}

	private void RemoveOldMessages()
	{
		bool removed = false;
		while (messageTimes.Count > 0 && messageTimes[0] <= Time.unscaledTime)
		{
			Destroy(messageLabels[0].gameObject);
			messageLabels.RemoveAt(0);
			messageTimes.RemoveAt(0);
			removed = true;
		}
		if (removed)
		{
			PlaceMessages();
		}
	}

	/// <summary>
	/// The warning sound loops while the own helicopter flies with under a quarter of its hit
	/// points.
	/// </summary>
	private void UpdateLowHealthSound()
	{
		var helicopter = PlayerFactory.GetMineHelicopter();
		bool isLow = hudVisible && helicopter != null && helicopter.HelicopterInfo != null && helicopter.IsActive
			&& helicopter.HelicopterInfo.HitPoints < LowHealthShare * helicopter.HelicopterInfo.MaxHitPoints.Value;
		if (isLow && !isLowHealthPlaying)
		{
			AudioManager.StartPlayLoop(AudioEvent.LowHealth, 1f);
		}
		else if (!isLow && isLowHealthPlaying)
		{
			AudioManager.StopPlayLoop(AudioEvent.LowHealth);
		}
		isLowHealthPlaying = isLow;
	}
}
