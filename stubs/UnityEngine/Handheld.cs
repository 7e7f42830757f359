// Stand-in for the Unity engine (not available here): UnityEngine.Handheld, phone features: nothing vibrates or plays;
// the movies asked for are kept in PlayedMovies.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Handheld
	{
		private static List<string> playedMovies = new List<string>();

		public static List<string> PlayedMovies
		{
			get { return playedMovies; }
		}

		public static void Vibrate()
		{
		}

		public static bool PlayFullScreenMovie(string path)
		{
			playedMovies.Add(path);
			return true;
		}
	}
}
