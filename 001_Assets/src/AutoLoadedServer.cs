using System.Collections.Generic;
using Assets.Scripts.Utils.Network;
using Plugins.GameCenter.Web;
using Plugins.Tournament;
using TournamentUtils.Models;
using UnityEngine;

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

	/// <summary>
	/// Loads the game of that id from the tournament service and makes its room; as the room's
	/// master this machine then loads the map and plays the game.
	/// </summary>
	public static void Start(int gameId)
	{
		TournamentRequests.GetTournaments(delegate(WwwRequest sender, string result)
		{
			foreach (Tournament tournament in sender.HasError ? new List<Tournament>() : JsonUtils.DeserializeJsonList<Tournament>(result))
			{
				foreach (TournamentGame game in tournament.Games ?? new List<TournamentGame>())
				{
					if (game.Id == gameId)
					{
						TournamentGame = game;
						PhotonNetworkManager.CreateTournamentGame(game);
						return;
					}
				}
			}
			Debug.LogError(string.Format("Tournament game {0} not found: {1}", gameId, sender.Error));
		});
	}
}
