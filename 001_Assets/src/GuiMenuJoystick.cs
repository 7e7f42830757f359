using System;
using UnityEngine;

/// <summary>
/// Gamepad navigation over a row of icons: the stick moves the selected index one step at a
/// time (at most four steps a second while held), and the X button runs the selected icon's
/// action. The screens call it only while a known pad is connected.
/// </summary>
public static class GuiMenuJoystick
{
	private const float TimeBetweenSteps = 0.25f;
	private const float StickThreshold = 0.5f;

	private static float timeLeftToStep;

	/// <summary>Counts down the time until the stick may move the selection again.</summary>
	public static void Update()
	{
		if (timeLeftToStep > 0f)
		{
			timeLeftToStep -= Time.unscaledDeltaTime;
		}
	}

	public static void JoystickGameControllerPressed(ref int selectedIndex, Action onPress)
	{
		if (timeLeftToStep <= 0f)
		{
			if (JoystickGameController.AxisXInMenu < -StickThreshold && selectedIndex > 0)
			{
				selectedIndex--;
				timeLeftToStep = TimeBetweenSteps;
			}
			else if (JoystickGameController.AxisXInMenu > StickThreshold)
			{
				selectedIndex++;
				timeLeftToStep = TimeBetweenSteps;
			}
		}

		if (JoystickGameController.isPressed(ControllerButtons.BUTX) && onPress != null)
		{
			onPress();
		}
	}
}
