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
		set { Profile.Change(ref gameCenterName, value ?? string.Empty); }
	}

	/// <summary>
	/// When the player was last asked to rate the game (DateTime.ToString()).
	/// </summary>
	public string RateSuggestionShowedLastTime
	{
		get { return rateSuggestionShowedLastTime; }
		set { Profile.Change(ref rateSuggestionShowedLastTime, value ?? string.Empty); }
	}

	/// <summary>
	/// The game version (Options.FullVersion) the player was last asked to rate.
	/// </summary>
	public string RateSuggestionShowedVersion
	{
		get { return rateSuggestionShowedVersion; }
		set { Profile.Change(ref rateSuggestionShowedVersion, value ?? string.Empty); }
	}

	public CloudServerRegion RegionalServerType
	{
		get { return regionalServerType; }
		set { Profile.Change(ref regionalServerType, value); }
	}

	/// <summary>
	/// The edition the player has: the bundle's, or a higher one unlocked by a purchase.
	/// </summary>
	public VersionType EffectiveVersionType
	{
		get { return effectiveVersionType; }
		set { Profile.Change(ref effectiveVersionType, value); }
	}

	public bool HdEffects
	{
		get { return hdEffects; }
		set { Profile.Change(ref hdEffects, value); }
	}

	public bool HideChat
	{
		get { return hideChat; }
		set { Profile.Change(ref hideChat, value); }
	}

	public bool IsFacebookBonusTaken
	{
		get { return isFacebookBonusTaken; }
		set { Profile.Change(ref isFacebookBonusTaken, value); }
	}

	public Language Language
	{
		get { return language; }
		set { Profile.Change(ref language, value); }
	}

	public bool UseFlares
	{
		get { return useFlares; }
		set { Profile.Change(ref useFlares, value); }
	}

	public bool UseVibration
	{
		get { return useVibration; }
		set { Profile.Change(ref useVibration, value); }
	}

	public int WaterReflectionLevel
	{
		get { return waterReflectionLevel; }
		set { Profile.Change(ref waterReflectionLevel, value); }
	}

	/// <summary>
	/// The last price list received from the game server (read by Profile.GetPricesStringFromProfile).
	/// </summary>
	public string PricesString
	{
		get { return pricesString; }
		set { Profile.Change(ref pricesString, value ?? string.Empty); }
	}
}
