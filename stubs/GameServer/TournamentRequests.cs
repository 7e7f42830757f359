// Stand-in for the game's tournament web service client (Plugins.Tournament, not available here): each call is a request to the tournament service, answered by the game server's stand-in (GameServerStandIn).
using System;
using Plugins.GameCenter.Web;

namespace Plugins.Tournament
{
	/// <summary>
	/// The callback receives the request and the answer's JSON (see GameServerStandIn for the
	/// answers).
	/// </summary>
	public static class TournamentRequests
	{
		private const string ServiceUrl = "http://tournament-service.example/TournamentServiceNew.svc/Tournament/";
		private const int TimeoutSec = 60;

		/// <summary>
		/// Answers the server's UTC time as the JSON of a DateTime.
		/// </summary>
		public static void GetServerUtcDateTime(Action<WwwRequest, string> callback)
		{
			WebRequestManager.AddWebRequest(ServiceUrl + "GetServerUtcDateTime", TimeoutSec, callback);
		}

		/// <summary>
		/// Stores a game's results (as TournamentGame.SerializeResults joins them) and answers a
		/// NextGameTime JSON: when the user's next round starts.
		/// </summary>
		public static void StoreGameResults(string results, int tournamentId, int roundLevel, int userId, Action<WwwRequest, string> callback)
		{
			string url = string.Format("{0}StoreGameResults?tournamentId={1}&roundLevel={2}&userId={3}", ServiceUrl, tournamentId, roundLevel, userId);
			WebRequestManager.AddWebRequest(url, results, TimeoutSec, callback, true);
		}

		/// <summary>
		/// Answers the JSON array of all tournaments.
		/// </summary>
		public static void GetTournaments(Action<WwwRequest, string> callback)
		{
			WebRequestManager.AddWebRequest(ServiceUrl + "GetTournaments", TimeoutSec, callback);
		}

		/// <summary>
		/// Answers one tournament's JSON (with Error set when there is none with that id).
		/// </summary>
		public static void GetTournament(int tournamentId, Action<WwwRequest, string> callback)
		{
			WebRequestManager.AddWebRequest(string.Format("{0}GetTournament?tournamentId={1}", ServiceUrl, tournamentId), TimeoutSec, callback);
		}

		/// <summary>
		/// Registers the user in the tournament and answers the tournament's JSON (with Error set when
		/// registration is refused).
		/// </summary>
		public static void RegisterUser(int tournamentId, int userId, string pilotName, Action<WwwRequest, string> callback)
		{
			string url = string.Format("{0}RegisterUser?tournamentId={1}&userId={2}&pilotName={3}", ServiceUrl, tournamentId, userId, Uri.EscapeDataString(pilotName ?? string.Empty));
			WebRequestManager.AddWebRequest(url, TimeoutSec, callback);
		}
	}
}
