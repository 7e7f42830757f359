/// <summary>The gamepad buttons the menus and the game read through JoystickGameController.</summary>
public enum ControllerButtons
{
	/// <summary>Confirms, as Enter does.</summary>
	BUTX,

	/// <summary>Goes back or cancels, as Escape does.</summary>
	BUTY,

	/// <summary>Pauses the game.</summary>
	PAUSE
}
