/// <summary>
/// The overlay that explains the buttons of an Apple game controller. While it is shown the
/// menus ignore keys and pad buttons. It is shown for a connected controller only, and none
/// connects here (GameControllerApple), so it stays hidden.
/// </summary>
public static class AppleControllerInstruction
{
	public static bool IsActive { get; private set; }
}
