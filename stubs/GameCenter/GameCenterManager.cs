// Stand-in for Apple Game Center and Google Play games (not available here): the player is not signed in,
// so nothing is shown or reported; each call is logged.
using UnityEngine;

namespace Assets.Plugins.GameCenter
{
	public static class GameCenterManager
	{
		public static void ShowAchievements(bool useGooglePlay)
		{
			Debug.Log(ServiceName(useGooglePlay) + ": not signed in, achievements not shown");
		}

		public static void ShowLeaderboard(bool useGooglePlay)
		{
			Debug.Log(ServiceName(useGooglePlay) + ": not signed in, leaderboard not shown");
		}

		public static void ReportScore(string leaderboardId, long score)
		{
			Debug.Log("Game Center: not signed in, score " + score + " for " + leaderboardId + " not reported");
		}

		private static string ServiceName(bool useGooglePlay)
		{
			return useGooglePlay ? "Google Play games" : "Game Center";
		}
	}
}
