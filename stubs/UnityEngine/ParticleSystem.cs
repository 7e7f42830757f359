// Stand-in for the Unity engine (not available here): UnityEngine.ParticleSystem, an effect that keeps its settings and
// whether it plays (no particle is simulated). As in Unity it plays from its creation (play on awake) and, looping,
// until stopped.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		private bool playing = true;
		private bool paused;

		public ParticleSystem()
		{
			duration = 5f;
			startLifetime = 5f;
			startColor = Color.white;
			enableEmission = true;
		}

		public float duration { get; set; }

		public float startLifetime { get; set; }

		public Color startColor { get; set; }

		public bool enableEmission { get; set; }

		public bool isPlaying
		{
			get { return playing; }
		}

		public bool isStopped
		{
			get { return !playing && !paused; }
		}

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			ForEach(withChildren, true);
		}

		public void Stop()
		{
			ForEach(true, false);
		}

		public void Clear()
		{
		}

		// Fast-forwards to t seconds and pauses there, as Unity's (no particle is simulated).
		public void Simulate(float t)
		{
			playing = false;
			paused = true;
		}

		private void ForEach(bool withChildren, bool play)
		{
			if (!withChildren || gameObject == null)
			{
				SetPlaying(play);
				return;
			}
			ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>(true);
			for (int i = 0; i < systems.Length; i++)
			{
				systems[i].SetPlaying(play);
			}
		}

		private void SetPlaying(bool play)
		{
			playing = play;
			paused = false;
		}
	}
}
