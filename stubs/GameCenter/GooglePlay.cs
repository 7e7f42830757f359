// Stand-in for the Google Play games sign-in (not available here): a sign-in attempt fails.
using UnityEngine;

namespace Assets.Plugins.GameCenter
{
	public static class GooglePlay
	{
		public static void Login()
		{
			Debug.Log("Google Play games: sign-in failed, no Google Play services here");
		}
	}
}
