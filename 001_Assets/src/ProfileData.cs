using System.Collections.Generic;
using Assets.Scripts.Device;
using Assets.Scripts.Localization;

/// <summary>
/// The player's settings and account data kept in the profile (Profile.ProfileData): game
/// options, language, server region, edition, and what the game has already asked or given.
/// </summary>
public class ProfileData
{
	private string gameCenterName = string.Empty;
	private string rateSuggestionShowedLastTime = string.Empty;
	private string rateSuggestionShowedVersion = string.Empty;
	private CloudServerRegion regionalServerType = CloudServerRegion.EU;
	private VersionType effectiveVersionType = Options.GameVersionTypeByBundle;
	private bool hdEffects = Options.IsHdCapable;
	private bool hideChat;
	private bool isFacebookBonusTaken;
	private Language language;
	private bool useFlares = true;
	private bool useVibration = true;
	private int waterReflectionLevel;
	private string pricesString = string.Empty;

	/// <summary>
	/// The player's name on the game's social server; empty when not registered there.
	/// </summary>
	public string GameCenterName
	{
		get { return gameCenterName; }
		set { Change(ref gameCenterName, value ?? string.Empty); }
	}

	/// <summary>
	/// When the player was last asked to rate the game (DateTime.ToString()).
	/// </summary>
	public string RateSuggestionShowedLastTime
	{
		get { return rateSuggestionShowedLastTime; }
		set { Change(ref rateSuggestionShowedLastTime, value ?? string.Empty); }
	}

	/// <summary>
	/// The game version (Options.FullVersion) the player was last asked to rate.
	/// </summary>
	public string RateSuggestionShowedVersion
	{
		get { return rateSuggestionShowedVersion; }
		set { Change(ref rateSuggestionShowedVersion, value ?? string.Empty); }
	}

	public CloudServerRegion RegionalServerType
	{
		get { return regionalServerType; }
		set { Change(ref regionalServerType, value); }
	}

	/// <summary>
	/// The edition the player has: the bundle's, or a higher one unlocked by a purchase.
	/// </summary>
	public VersionType EffectiveVersionType
	{
		get { return effectiveVersionType; }
		set { Change(ref effectiveVersionType, value); }
	}

	public bool HdEffects
	{
		get { return hdEffects; }
		set { Change(ref hdEffects, value); }
	}

	public bool HideChat
	{
		get { return hideChat; }
		set { Change(ref hideChat, value); }
	}

	public bool IsFacebookBonusTaken
	{
		get { return isFacebookBonusTaken; }
		set { Change(ref isFacebookBonusTaken, value); }
	}

	public Language Language
	{
		get { return language; }
		set { Change(ref language, value); }
	}

	public bool UseFlares
	{
		get { return useFlares; }
		set { Change(ref useFlares, value); }
	}

	public bool UseVibration
	{
		get { return useVibration; }
		set { Change(ref useVibration, value); }
	}

	public int WaterReflectionLevel
	{
		get { return waterReflectionLevel; }
		set { Change(ref waterReflectionLevel, value); }
	}

	/// <summary>
	/// The last price list received from the game server (read by Profile.GetPricesStringFromProfile).
	/// </summary>
	public string PricesString
	{
		get { return pricesString; }
		set { Change(ref pricesString, value ?? string.Empty); }
	}

	private static void Change<T>(ref T field, T value)
	{
		if (!EqualityComparer<T>.Default.Equals(field, value))
		{
			field = value;
			Profile.OnDataChanged();
		}
	}
}
