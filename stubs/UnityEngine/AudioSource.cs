// Stand-in for the Unity engine (not available here): UnityEngine.AudioSource, a sound player that keeps its settings and
// whether it plays (nothing is heard). The placeholder clips have no known length, so a sound plays until stopped.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private bool playing;

		public AudioSource()
		{
			volume = 1f;
			pitch = 1f;
			playOnAwake = true;
			maxDistance = 500f;
			rolloffMode = AudioRolloffMode.Logarithmic;
			panLevel = 1f;
			priority = 128;
		}

		public AudioClip clip { get; set; }

		public float volume { get; set; }

		public float pitch { get; set; }

		public bool loop { get; set; }

		public bool playOnAwake { get; set; }

		public float maxDistance { get; set; }

		public AudioRolloffMode rolloffMode { get; set; }

		// Unity 4's name for how far the sound is 3D (1) rather than 2D (0).
		public float panLevel { get; set; }

		public float spread { get; set; }

		public int priority { get; set; }

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			if (clip != null)
			{
				playing = true;
			}
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
