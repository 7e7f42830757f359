using Assets.Scripts.Device;

/// <summary>
/// The profile screen's members that the main menu and the store use. The screen itself is not
/// in this code; the profile dialog shows the avatar choice (GuiMenuManager).
/// </summary>
public static class GuiMenuProfile
{
	/// <summary>The profile screen is to open on its registration form.</summary>
	public static bool GoToRegisterForm { get; set; }

	/// <summary>
	/// The content unlock bought from the profile screen was paid: a Lite edition becomes the full
	/// one (ProfileData.EffectiveVersionType).
	/// </summary>
	public static void OnUnlockContentPaid()
	{
		GuiMenuMain.IsBuyingUnlock = false;
		if (Profile.ProfileData.EffectiveVersionType == VersionType.Lite)
		{
			Profile.ProfileData.EffectiveVersionType = VersionType.Default;
		}
	}

	/// <summary>The content unlock was cancelled or failed: the purchase is no longer under way.</summary>
	public static void OnUnlockContentFailed()
	{
		GuiMenuMain.IsBuyingUnlock = false;
	}
}
