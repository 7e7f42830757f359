using System;

/// <summary>
/// The profile screen's members that the main menu and the store use. The screen itself is not
/// in this code.
/// </summary>
public static class GuiMenuProfile
{
	/// <summary>The profile screen is to open on its registration form.</summary>
	public static bool GoToRegisterForm { get; set; }

	/// <summary>The content unlock bought from the profile screen was paid.</summary>
	public static void OnUnlockContentPaid()
	{
		GuiMenuMain.IsBuyingUnlock = false;
		throw new NotImplementedException("issue 6: the profile screen's content unlock");
	}

	/// <summary>The content unlock was cancelled or failed: the purchase is no longer under way.</summary>
	public static void OnUnlockContentFailed()
	{
		GuiMenuMain.IsBuyingUnlock = false;
	}
}
