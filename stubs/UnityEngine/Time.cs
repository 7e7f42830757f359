// Stand-in for the Unity engine (not available here): UnityEngine.Time, game time that advances a fixed 1/30 s per frame.
namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameSeconds = 1f / 30f;

		private static double gameTime;
		private static double unscaledGameTime;
		private static int frames;
		private static float scale = 1f;

		// Scaled time since the start, kept in double so long runs stay exact.
		internal static double ExactTime
		{
			get { return gameTime; }
		}

		public static float deltaTime
		{
			get { return FrameSeconds * scale; }
		}

		public static float unscaledDeltaTime
		{
			get { return FrameSeconds; }
		}

		public static float unscaledTime
		{
			get { return (float)unscaledGameTime; }
		}

		// Follows the frame clock rather than the wall clock, so runs repeat exactly.
		public static float realtimeSinceStartup
		{
			get { return (float)unscaledGameTime; }
		}

		public static int frameCount
		{
			get { return frames; }
		}

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void Reset()
		{
			gameTime = 0;
			unscaledGameTime = 0;
			frames = 0;
			scale = 1f;
		}

		internal static void NextFrame()
		{
			frames++;
			gameTime += FrameSeconds * scale;
			unscaledGameTime += FrameSeconds;
		}
	}
}
