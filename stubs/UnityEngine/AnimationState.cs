// Stand-in for the Unity engine (not available here): UnityEngine.AnimationState, one clip's play state in an Animation
// (its time runs with game time while it is enabled).
namespace UnityEngine
{
	public class AnimationState
	{
		private bool enabledValue;
		// time = timeAtStamp + (Time.time - stamp) * speed while enabled.
		private float timeAtStamp;
		private float stamp;
		private float speedValue = 1f;

		internal AnimationState(AnimationClip clip, string name)
		{
			this.clip = clip;
			this.name = name;
			wrapMode = clip == null ? WrapMode.Default : clip.wrapMode;
			weight = 1f;
		}

		internal AnimationState Copy()
		{
			AnimationState copy = new AnimationState(clip, name);
			copy.wrapMode = wrapMode;
			copy.weight = weight;
			copy.speedValue = speedValue;
			copy.timeAtStamp = time;
			copy.stamp = Time.time;
			copy.enabledValue = enabledValue;
			return copy;
		}

		public AnimationClip clip { get; private set; }

		public string name { get; set; }

		public WrapMode wrapMode { get; set; }

		public float weight { get; set; }

		public int layer { get; set; }

		public float length
		{
			get { return clip == null ? 0f : clip.length; }
		}

		public float speed
		{
			get { return speedValue; }
			set
			{
				timeAtStamp = time;
				stamp = Time.time;
				speedValue = value;
			}
		}

		public float time
		{
			get
			{
				if (!enabledValue)
				{
					return timeAtStamp;
				}
				return timeAtStamp + (Time.time - stamp) * speedValue;
			}
			set
			{
				timeAtStamp = value;
				stamp = Time.time;
			}
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		public bool enabled
		{
			get
			{
				CheckEnd();
				return enabledValue;
			}
			set
			{
				if (enabledValue == value)
				{
					return;
				}
				timeAtStamp = time;
				stamp = Time.time;
				enabledValue = value;
			}
		}

		// A clip played once stops (and rewinds) at its end, as Unity's.
		private void CheckEnd()
		{
			if (!enabledValue || length <= 0f)
			{
				return;
			}
			if (wrapMode == WrapMode.Once || wrapMode == WrapMode.Default)
			{
				float t = time;
				if (t >= length || t < 0f)
				{
					enabledValue = false;
					timeAtStamp = 0f;
				}
			}
		}
	}
}
