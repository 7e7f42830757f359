/// <summary>
/// The on-screen keyboard of touch devices that the chat opens for typing. The engine here has
/// no on-screen keyboard (typed text arrives as Input.inputString), so none is ever open and
/// there is nothing to hide.
/// </summary>
public static class IphoneKeyboardHelper
{
	public static void HideKeyboard()
	{
	}
}
