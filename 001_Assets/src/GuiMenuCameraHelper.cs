using UnityEngine;

/// <summary>
/// Turns the menu camera (GuiMenuManager.CameraObject) about the vertical axis between the
/// dialogs. An animation goes from one angle to another in a given time, after an optional
/// delay; GuiMenuManager moves it on every frame. Without a menu camera nothing turns.
/// </summary>
public static class GuiMenuCameraHelper
{
	/// <summary>The time of a turn that a screen starts when it opens.</summary>
	private const float StartRotationSeconds = 0.3f;

	/// <summary>The main menu looks straight ahead (GuiMenuMain's camera angle).</summary>
	private const float MainMenuDegrees = 0f;

	/// <summary>The tournaments and missions turn the camera 10 degrees left (GuiMenuMain).</summary>
	private const float ChooseMissionDegrees = -10f;

	private static bool isAnimating;
	private static float fromDegrees;
	private static float toDegrees;
	private static float delayLeft;
	private static float seconds;
	private static float elapsed;

	/// <summary>
	/// The angle the camera takes for a dialog. Only the tournaments and missions have their own;
	/// every other dialog keeps the main menu's view.
	/// </summary>
	public static float GetInitialCameraRotationInDegreesForMenu(GameDialog dialog)
	{
		if (dialog == GameDialog.ChooseMission)
		{
			return ChooseMissionDegrees;
		}
		return MainMenuDegrees;
	}

	/// <summary>Turns the camera to the dialog's angle as its screen opens.</summary>
	public static void StartRotation(GameDialog dialog)
	{
		AnimateCameraRotationTo(dialog, StartRotationSeconds);
	}

	public static void AnimateCameraRotationTo(GameDialog dialog, float animationSeconds)
	{
		AnimateCameraRotationTo(GetInitialCameraRotationInDegreesForMenu(dialog), animationSeconds);
	}

	/// <summary>From the camera's present angle, the shorter way round.</summary>
	public static void AnimateCameraRotationTo(float degrees, float animationSeconds)
	{
		Transform cameraTransform = CameraTransform;
		if (cameraTransform == null)
		{
			return;
		}
		float current = cameraTransform.eulerAngles.y;
		AnimateCameraRotation(current, current + Mathf.DeltaAngle(current, degrees), 0f, animationSeconds);
	}

	public static void AnimateCameraRotation(float fromDegreesValue, float toDegreesValue, float delay, float animationSeconds)
	{
		fromDegrees = fromDegreesValue;
		toDegrees = toDegreesValue;
		delayLeft = delay;
		seconds = animationSeconds;
		elapsed = 0f;
		isAnimating = true;
		if (delay <= 0f)
		{
			SetAngle(seconds > 0f ? fromDegrees : toDegrees);
			if (seconds <= 0f)
			{
				isAnimating = false;
			}
		}
	}

	/// <summary>Turns the camera by the given degrees at once, ending any animation.</summary>
	public static void RotateCamera(float degrees)
	{
		Transform cameraTransform = CameraTransform;
		if (cameraTransform == null)
		{
			return;
		}
		isAnimating = false;
		SetAngle(cameraTransform.eulerAngles.y + degrees);
	}

	/// <summary>Moves the animation on by this frame's time (called by GuiMenuManager).</summary>
	public static void Update()
	{
		if (!isAnimating)
		{
			return;
		}
		float deltaTime = Time.unscaledDeltaTime;
		if (delayLeft > 0f)
		{
			delayLeft -= deltaTime;
			if (delayLeft > 0f)
			{
				return;
			}
			deltaTime = -delayLeft;
		}
		elapsed += deltaTime;
		float progress = seconds > 0f ? Mathf.Clamp01(elapsed / seconds) : 1f;
		SetAngle(Mathf.Lerp(fromDegrees, toDegrees, progress));
		if (progress >= 1f)
		{
			isAnimating = false;
		}
	}

	private static Transform CameraTransform
	{
		get
		{
			if (GuiMenuManager.Instance == null || GuiMenuManager.Instance.CameraObject == null)
			{
				return null;
			}
			return GuiMenuManager.Instance.CameraObject.transform;
		}
	}

	private static void SetAngle(float degrees)
	{
		Transform cameraTransform = CameraTransform;
		if (cameraTransform == null)
		{
			return;
		}
		Vector3 angles = cameraTransform.eulerAngles;
		cameraTransform.eulerAngles = new Vector3(angles.x, degrees, angles.z);
	}
}
