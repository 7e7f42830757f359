using System.Collections.Generic;

/// <summary>
/// The player's profile: the pilot, the settings (ProfileData) and the account ids. It is read from
/// PlayerPrefs on first use; with none stored, a new pilot is made with a first helicopter and
/// starting money. Changes are written back to PlayerPrefs at once, or, while
/// SynchronizeWithPlayerPrefsOnDemandOnly is set (during a game), only when
/// SynchronizeWithPlayerPrefsImmediately is called.
/// </summary>
public static class Profile
{
	private static bool isLoaded;
	private static Pilot pilot;
	private static ProfileData profileData;
	private static int userId;
	private static string fbUserId = string.Empty;
	private static bool askedToUseGooglePlay;
	private static bool isUseGooglePlay;
	private static bool isPriceListRequested;

	/// <summary>
	/// While set, changes wait for SynchronizeWithPlayerPrefsImmediately instead of being written
	/// at once.
	/// </summary>
	public static bool SynchronizeWithPlayerPrefsOnDemandOnly { get; set; }

	/// <summary>
	/// True while the profile is being read, when changes are not written back.
	/// </summary>
	public static bool IsLoading { get; private set; }

	public static Pilot Pilot
	{
		get
		{
			EnsureLoaded();
			return pilot;
		}
	}

	public static ProfileData ProfileData
	{
		get
		{
			EnsureLoaded();
			return profileData;
		}
	}

	public static bool NoPilots
	{
		get { return Pilot == null; }
	}

	/// <summary>
	/// The player's id on the game server (0 until the server has given one).
	/// </summary>
	public static int UserId
	{
		get
		{
			EnsureLoaded();
			return userId;
		}
		set
		{
			EnsureLoaded();
			Change(ref userId, value);
		}
	}

	/// <summary>
	/// The Facebook user id; empty when not linked.
	/// </summary>
	public static string FBUserId
	{
		get
		{
			EnsureLoaded();
			return fbUserId;
		}
		set
		{
			EnsureLoaded();
			Change(ref fbUserId, value ?? string.Empty);
		}
	}

	/// <summary>
	/// Whether the player has been asked once to connect Google Play games.
	/// </summary>
	public static bool AskedToUseGooglePlay
	{
		get
		{
			EnsureLoaded();
			return askedToUseGooglePlay;
		}
		set
		{
			EnsureLoaded();
			Change(ref askedToUseGooglePlay, value);
		}
	}

	public static bool IsUseGooglePlay
	{
		get
		{
			EnsureLoaded();
			return isUseGooglePlay;
		}
		set
		{
			EnsureLoaded();
			Change(ref isUseGooglePlay, value);
		}
	}

	/// <summary>
	/// The last price list from the game server, kept for when the server cannot be reached. The
	/// first call of a run asks the server for a fresh one.
	/// </summary>
	public static string GetPricesStringFromProfile()
	{
		if (!isPriceListRequested)
		{
			isPriceListRequested = true;
			NetworkManager.LoadPrices();
		}
		return ProfileData.PricesString;
	}

	/// <summary>
	/// Writes the profile to PlayerPrefs now, if it changed since it was last written.
	/// </summary>
	public static void SynchronizeWithPlayerPrefsImmediately()
	{
		EnsureLoaded();
		PlayerProfileHelper.StoreProfile(true);
	}

	/// <summary>
	/// Called by the profile's parts on every change.
	/// </summary>
	public static void OnDataChanged()
	{
		if (isLoaded && !IsLoading && !SynchronizeWithPlayerPrefsOnDemandOnly)
		{
			PlayerProfileHelper.StoreProfile(true);
		}
	}

	/// <summary>
	/// Sets a field of the profile or one of its parts, and saves the profile when it changed.
	/// </summary>
	internal static void Change<T>(ref T field, T value)
	{
		if (!EqualityComparer<T>.Default.Equals(field, value))
		{
			field = value;
			OnDataChanged();
		}
	}

	/// <summary>
	/// Replaces the profile (PlayerProfileHelper after reading or making one).
	/// </summary>
	public static void SetProfile(int newUserId, string newFbUserId, bool newAskedToUseGooglePlay, bool newIsUseGooglePlay, ProfileData newProfileData, Pilot newPilot)
	{
		isLoaded = true;
		userId = newUserId;
		fbUserId = newFbUserId ?? string.Empty;
		askedToUseGooglePlay = newAskedToUseGooglePlay;
		isUseGooglePlay = newIsUseGooglePlay;
		profileData = newProfileData;
		pilot = newPilot;
	}

	public static void BeginLoading()
	{
		IsLoading = true;
	}

	public static void EndLoading()
	{
		IsLoading = false;
	}

	private static void EnsureLoaded()
	{
		if (!isLoaded)
		{
			isLoaded = true;
			PlayerProfileHelper.LoadProfile();
		}
	}
}
