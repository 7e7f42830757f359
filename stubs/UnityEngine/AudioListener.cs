// Stand-in for the Unity engine (not available here): UnityEngine.AudioListener, the ears of the scene (global volume and pause kept).
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		private static float masterVolume = 1f;

		public static float volume
		{
			get { return masterVolume; }
			set { masterVolume = value; }
		}

		public static bool pause { get; set; }
	}
}
