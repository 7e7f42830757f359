// Stand-in for the Unity engine (not available here): UnityEngine.AudioSource, a sound player that keeps its settings and
// whether it plays (nothing is heard). A clip of known length that does not loop stops by itself at its end (game time).
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private bool playing;
		private bool paused;
		private float startTime;
		private float pausedAt;
		private float pitchValue = 1f;
		private float spatial;

		public AudioSource()
		{
			volume = 1f;
			playOnAwake = true;
			minDistance = 1f;
			maxDistance = 500f;
			rolloffMode = AudioRolloffMode.Logarithmic;
			dopplerLevel = 1f;
			priority = 128;
			spatial = 1f;
		}

		public AudioClip clip { get; set; }

		public float volume { get; set; }

		public float pitch
		{
			get { return pitchValue; }
			set { pitchValue = value; }
		}

		public bool loop { get; set; }

		public bool mute { get; set; }

		public bool playOnAwake { get; set; }

		public float minDistance { get; set; }

		public float maxDistance { get; set; }

		public AudioRolloffMode rolloffMode { get; set; }

		// Unity 4's name for how far the sound is 3D (1) rather than 2D (0); spatialBlend is the later name.
		public float panLevel
		{
			get { return spatial; }
			set { spatial = value; }
		}

		public float spatialBlend
		{
			get { return spatial; }
			set { spatial = value; }
		}

		public float spread { get; set; }

		public float dopplerLevel { get; set; }

		public int priority { get; set; }

		public bool ignoreListenerVolume { get; set; }

		public bool isPlaying
		{
			get
			{
				if (playing && Ended())
				{
					playing = false;
				}
				return playing;
			}
		}

		// Seconds into the clip.
		public float time
		{
			get
			{
				if (paused)
				{
					return pausedAt;
				}
				if (!isPlaying)
				{
					return 0f;
				}
				float elapsed = (Time.time - startTime) * pitchValue;
				if (loop && clip != null && clip.length > 0f)
				{
					elapsed = elapsed % clip.length;
				}
				return elapsed;
			}
			set
			{
				if (paused)
				{
					pausedAt = value;
				}
				else
				{
					startTime = Time.time - value / (pitchValue == 0f ? 1f : pitchValue);
				}
			}
		}

		public void Play()
		{
			if (clip == null)
			{
				return;
			}
			float from = paused ? pausedAt : 0f;
			paused = false;
			playing = true;
			startTime = Time.time - from / (pitchValue == 0f ? 1f : pitchValue);
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		public void Pause()
		{
			if (isPlaying)
			{
				pausedAt = time;
				paused = true;
				playing = false;
			}
		}

		private bool Ended()
		{
			if (loop || clip == null || clip.length <= 0f || pitchValue <= 0f)
			{
				return false;
			}
			return (Time.time - startTime) * pitchValue >= clip.length;
		}
	}
}
