// Stand-in for the Unity engine (not available here): UnityEngine.Screen, a fixed 960x640 screen.
namespace UnityEngine
{
	public static class Screen
	{
		private static bool cursorLocked;
		private static ScreenOrientation orientationValue = ScreenOrientation.LandscapeLeft;
		private static int sleepTimeoutValue = SleepTimeout.SystemSetting;

		public static int width
		{
			get { return 960; }
		}

		public static int height
		{
			get { return 640; }
		}

		public static float dpi
		{
			get { return 96f; }
		}

		public static bool lockCursor
		{
			get { return cursorLocked; }
			set { cursorLocked = value; }
		}

		public static ScreenOrientation orientation
		{
			get { return orientationValue; }
			set { orientationValue = value; }
		}

		public static int sleepTimeout
		{
			get { return sleepTimeoutValue; }
			set { sleepTimeoutValue = value; }
		}

		internal static void Reset()
		{
			cursorLocked = false;
			orientationValue = ScreenOrientation.LandscapeLeft;
			sleepTimeoutValue = SleepTimeout.SystemSetting;
		}
	}
}
