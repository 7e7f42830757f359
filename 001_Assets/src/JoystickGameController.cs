/// <summary>
/// Generic gamepads (other than Apple's controllers, see GameControllerApple): whether a pad of
/// a known kind is connected, its buttons and the stick that moves the menu selection. The
/// engine here reports no joysticks (it has no gamepad input), so no pad is known: the buttons
/// are never pressed and the stick rests at 0, and the menus and the game take their keyboard,
/// mouse and touch paths.
/// </summary>
public static class JoystickGameController
{
	public static bool IsHasKnowPads
	{
		get { return false; }
	}

	/// <summary>The stick across, -1 (left) to 1 (right); 0 without a known pad.</summary>
	public static float AxisXInMenu
	{
		get { return 0f; }
	}

	/// <summary>The stick up and down, -1 (down) to 1 (up); 0 without a known pad.</summary>
	public static float AxisYInMenu
	{
		get { return 0f; }
	}

	/// <summary>Whether the button went down in this frame.</summary>
	public static bool isPressed(ControllerButtons button)
	{
		return false;
	}

	/// <summary>Whether the button is held.</summary>
	public static bool isDown(ControllerButtons button)
	{
		return false;
	}
}
