using TournamentUtils.Models;

/// <summary>
/// The game run as a tournament's own server: it loads the tournament game it was started for,
/// plays it as the room's master and records the replay. In a player's game nothing is loaded.
/// </summary>
public static class AutoLoadedServer
{
	/// <summary>
	/// The tournament game this server plays; null in a player's game.
	/// </summary>
	public static TournamentGame TournamentGame { get; set; }

	public static bool IsAutoLoadedServer
	{
		get { return TournamentGame != null; }
	}
}
