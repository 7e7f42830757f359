// Stand-in for the Unity engine (not available here): UnityEngine.ParticleSystem, an effect that keeps its settings and
// whether it plays (no particle is simulated). As in Unity it plays from its creation (play on awake); one that does not
// loop stops by itself after duration + startLifetime (game time).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		private enum Command
		{
			Play,
			Stop,
			Pause
		}

		private bool playing;
		private bool paused;
		private float startTime;
		private float pausedAt;

		public ParticleSystem()
		{
			duration = 5f;
			loop = true;
			playOnAwake = true;
			startLifetime = 5f;
			startSpeed = 5f;
			startSize = 1f;
			startColor = Color.white;
			emissionRate = 10f;
			enableEmission = true;
			playbackSpeed = 1f;
			maxParticles = 1000;
			simulationSpace = ParticleSystemSimulationSpace.Local;
			playing = true;
			startTime = Time.time;
		}

		public float duration { get; set; }

		public bool loop { get; set; }

		public bool playOnAwake { get; set; }

		public float startDelay { get; set; }

		public float startLifetime { get; set; }

		public float startSpeed { get; set; }

		public float startSize { get; set; }

		public float startRotation { get; set; }

		public Color startColor { get; set; }

		public float gravityModifier { get; set; }

		public float emissionRate { get; set; }

		public bool enableEmission { get; set; }

		public float playbackSpeed { get; set; }

		public int maxParticles { get; set; }

		public ParticleSystemSimulationSpace simulationSpace { get; set; }

		// No particle is simulated: none is alive.
		public int particleCount
		{
			get { return 0; }
		}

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

		public bool isPaused
		{
			get { return paused; }
		}

		public bool isStopped
		{
			get { return !isPlaying && !paused; }
		}

		// Seconds since it started playing (within one cycle when it loops).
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
				float elapsed = (Time.time - startTime) * playbackSpeed;
				if (loop && duration > 0f)
				{
					elapsed = elapsed % duration;
				}
				return elapsed;
			}
		}

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			ForEach(withChildren, Command.Play);
		}

		public void Stop()
		{
			Stop(true);
		}

		public void Stop(bool withChildren)
		{
			ForEach(withChildren, Command.Stop);
		}

		public void Pause()
		{
			Pause(true);
		}

		public void Pause(bool withChildren)
		{
			ForEach(withChildren, Command.Pause);
		}

		public void Clear()
		{
		}

		public void Clear(bool withChildren)
		{
		}

		public void Emit(int count)
		{
		}

		// Fast-forwards to t seconds and pauses there, as Unity's (no particle is simulated).
		public void Simulate(float t)
		{
			playing = false;
			paused = true;
			pausedAt = t;
		}

		private void ForEach(bool withChildren, Command action)
		{
			if (!withChildren || gameObject == null)
			{
				Apply(action);
				return;
			}
			ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>(true);
			for (int i = 0; i < systems.Length; i++)
			{
				systems[i].Apply(action);
			}
		}

		private void Apply(Command action)
		{
			if (action == Command.Play)
			{
				if (paused)
				{
					startTime = Time.time - pausedAt / (playbackSpeed == 0f ? 1f : playbackSpeed);
				}
				else if (!isPlaying)
				{
					startTime = Time.time;
				}
				paused = false;
				playing = true;
			}
			else if (action == Command.Stop)
			{
				playing = false;
				paused = false;
			}
			else if (isPlaying)
			{
				pausedAt = time;
				paused = true;
				playing = false;
			}
		}

		private bool Ended()
		{
			if (loop || playbackSpeed <= 0f)
			{
				return false;
			}
			return (Time.time - startTime) * playbackSpeed >= startDelay + duration + startLifetime;
		}
	}
}
