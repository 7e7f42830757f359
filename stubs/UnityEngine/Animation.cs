// Stand-in for the Unity engine (not available here): UnityEngine.Animation, a set of named clips and which of them play
// (nothing moves; times run with game time).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		private List<AnimationState> states = new List<AnimationState>();
		// The instance id of the Animation that owns the states (a clone gets copies of its original's on first use).
		private int statesOwnerId;
		private WrapMode wrap;

		public Animation()
		{
			playAutomatically = true;
		}

		public AnimationClip clip { get; set; }

		public bool playAutomatically { get; set; }

		// Setting it sets the wrap mode of every clip's state.
		public WrapMode wrapMode
		{
			get { return wrap; }
			set
			{
				wrap = value;
				List<AnimationState> own = States();
				for (int i = 0; i < own.Count; i++)
				{
					own[i].wrapMode = value;
				}
			}
		}

		public AnimationState this[string name]
		{
			get { return Find(name); }
		}

		public bool isPlaying
		{
			get
			{
				List<AnimationState> own = States();
				for (int i = 0; i < own.Count; i++)
				{
					if (own[i].enabled)
					{
						return true;
					}
				}
				return false;
			}
		}

		public int GetClipCount()
		{
			return States().Count;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState state = Find(name);
			return state == null ? null : state.clip;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			AnimationState state = new AnimationState(clip, newName);
			if (wrap != WrapMode.Default)
			{
				state.wrapMode = wrap;
			}
			States().Add(state);
		}

		public void RemoveClip(string clipName)
		{
			AnimationState state = Find(clipName);
			if (state != null)
			{
				States().Remove(state);
			}
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			if (Find(clip.name) == null)
			{
				AddClip(clip, clip.name);
			}
			return Play(clip.name);
		}

		// Plays the clip and stops the others; a clip already playing goes on without rewinding, as Unity's.
		public bool Play(string animation)
		{
			AnimationState state = Find(animation);
			if (state == null)
			{
				return false;
			}
			List<AnimationState> own = States();
			for (int i = 0; i < own.Count; i++)
			{
				if (own[i] != state)
				{
					StopState(own[i]);
				}
			}
			if (!state.enabled)
			{
				state.time = 0f;
				state.enabled = true;
			}
			return true;
		}

		// No blending here: a cross-fade plays the clip at once.
		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = Find(name);
			return state != null && state.enabled;
		}

		public void Stop()
		{
			List<AnimationState> own = States();
			for (int i = 0; i < own.Count; i++)
			{
				StopState(own[i]);
			}
		}

		public void Stop(string name)
		{
			AnimationState state = Find(name);
			if (state != null)
			{
				StopState(state);
			}
		}

		public void Rewind()
		{
			List<AnimationState> own = States();
			for (int i = 0; i < own.Count; i++)
			{
				own[i].time = 0f;
			}
		}

		private static void StopState(AnimationState state)
		{
			state.enabled = false;
			state.time = 0f;
		}

		private AnimationState Find(string name)
		{
			List<AnimationState> own = States();
			for (int i = 0; i < own.Count; i++)
			{
				if (own[i].name == name)
				{
					return own[i];
				}
			}
			return null;
		}

		private List<AnimationState> States()
		{
			if (statesOwnerId != GetInstanceID())
			{
				List<AnimationState> copies = new List<AnimationState>();
				for (int i = 0; i < states.Count; i++)
				{
					copies.Add(states[i].Copy());
				}
				states = copies;
				statesOwnerId = GetInstanceID();
			}
			return states;
		}
	}
}
