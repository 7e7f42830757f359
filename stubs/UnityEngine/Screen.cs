// Stand-in for the Unity engine (not available here): UnityEngine.Screen, a fixed 960x640 screen.
namespace UnityEngine
{
	public static class Screen
	{
		private static bool cursorLocked;

		public static int width
		{
			get { return 960; }
		}

		public static int height
		{
			get { return 640; }
		}

		public static bool lockCursor
		{
			get { return cursorLocked; }
			set { cursorLocked = value; }
		}

		internal static void Reset()
		{
			cursorLocked = false;
		}
	}
}
