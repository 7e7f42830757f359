using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts
{
	/// <summary>
	/// The sound clips loaded so far, by their Resources path (AudioSrc). AudioManager fills it as it
	/// plays, so a clip that has been played can be read back here (its length, say); a level start
	/// empties it (AudioManager.ResetSoundCache).
	/// </summary>
	public class AudioSources
	{
		private static AudioSources instance;

		private readonly Dictionary<string, AudioClip> sources = new Dictionary<string, AudioClip>();

		public static AudioSources Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new AudioSources();
				}
				return instance;
			}
		}

		public Dictionary<string, AudioClip> Sources
		{
			get { return sources; }
		}

		/// <summary>
		/// The clip at the path, loaded and kept on first use.
		/// </summary>
		public AudioClip GetClip(string path)
		{
			AudioClip clip;
			if (!sources.TryGetValue(path, out clip) || clip == null)
			{
				clip = UnityEngine.Resources.Load<AudioClip>(path);
				sources[path] = clip;
			}
			return clip;
		}
	}
}
