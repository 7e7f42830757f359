using System;
using Assets.Scripts.Device;
using UnityEngine;

/// <summary>
/// Game settings: the build (version, edition, device capability, features), the settings of the
/// game being set up or played (type, map, time, cost, stake, start times), and fixed limits.
/// </summary>
public static class Options
{
	private const string DeviceUniqueIdKey = "DeviceUniqueId";

	/// <summary>The map and the round time (seconds) of a general round.</summary>
	public const Level DefaultLevel = Level.MexicanGulf;
	public const int DefaultGameTime = 300;

	static Options()
	{
		Version = "1.0";
		FullVersion = "1.0.0";
		GameVersionTypeByBundle = VersionType.Default;
		TournamentsEnabled = true;
		CombatCoptersLink = string.Empty;
		GameType = GameType.Deathmatch;
		SelectedLevel = DefaultLevel;
		GameTime = DefaultGameTime;
		RoundStake = 10000;
		MaxPlayersWithoutServer = 7;
		MaxPlayersWithoutServerCurrent = 7;
		NewServerName = string.Empty;
		TimeToReadyTournament = 60;
		MinMemoryToLoadLevel = 100;
		MaxAutoAimingDistance = 1000f;
		MaxAutoAimingDistanceKoefficient = 1.5f;
	}

	/// <summary>
	/// The game's version, e.g. for log file names.
	/// </summary>
	public static string Version { get; private set; }

	/// <summary>
	/// The full version number; the player is asked to rate each version once.
	/// </summary>
	public static string FullVersion { get; private set; }

	/// <summary>
	/// The edition this bundle was built as; its name is part of the store product identifiers.
	/// </summary>
	public static VersionType GameVersionTypeByBundle { get; private set; }

	/// <summary>
	/// Whether the device can show the full effects: every desktop and web player, no mobile
	/// device.
	/// </summary>
	public static bool IsHdCapable
	{
		get { return !global::Version.IsMobileOs; }
	}

	/// <summary>
	/// A stable id of this device, made once and kept in PlayerPrefs.
	/// </summary>
	public static string DeviceUniqueId
	{
		get
		{
			if (!PlayerPrefs.HasKey(DeviceUniqueIdKey))
			{
				PlayerPrefs.SetString(DeviceUniqueIdKey, Guid.NewGuid().ToString("N"));
				PlayerPrefs.Save();
			}

			return PlayerPrefs.GetString(DeviceUniqueIdKey);
		}
	}

	public static bool TournamentsEnabled { get; set; }

	/// <summary>
	/// The page opened by the Yes of the DownloadCombatCopters alert, which the Tournaments button
	/// raises when tournaments are off. This build knows no such page, so it is empty.
	/// </summary>
	public static string CombatCoptersLink { get; set; }

	/// <summary>
	/// The download page of an edition. This build knows no download pages, so it is empty.
	/// </summary>
	public static string GetVersionSite(VersionType versionType)
	{
		return string.Empty;
	}

	#region The game being set up or played

	public static GameType GameType { get; set; }

	public static Level SelectedLevel { get; set; }

	/// <summary>
	/// The length of a round in seconds.
	/// </summary>
	public static int GameTime { get; set; }

	/// <summary>
	/// The gold each player pays to enter a user's server (0: free).
	/// </summary>
	public static int GameCost { get; set; }

	public static int RoundStake { get; set; }

	/// <summary>
	/// When the round started (PhotonNetwork.time online, Time.unscaledTime offline).
	/// </summary>
	public static double StartTime { get; set; }

	/// <summary>
	/// Seconds until the next tournament round; read once by the wait screen and then cleared.
	/// </summary>
	public static double NextStartTime { get; set; }

	public static string NewServerName { get; set; }

	/// <summary>
	/// The most players a user's server may hold besides its creator.
	/// </summary>
	public static int MaxPlayersWithoutServer { get; private set; }

	/// <summary>
	/// The number chosen for the server being made.
	/// </summary>
	public static int MaxPlayersWithoutServerCurrent { get; set; }

	#endregion

	#region Limits

	/// <summary>
	/// Seconds at the start of a tournament game before absence is penalised.
	/// </summary>
	public static int TimeToReadyTournament { get; private set; }

	/// <summary>
	/// Free memory (MB) needed to load a map.
	/// </summary>
	public static int MinMemoryToLoadLevel { get; private set; }

	/// <summary>
	/// How far a default missile locks on.
	/// </summary>
	public static float MaxAutoAimingDistance { get; private set; }

	/// <summary>
	/// The factor on that distance for the other missiles.
	/// </summary>
	public static float MaxAutoAimingDistanceKoefficient { get; private set; }

	#endregion
}
