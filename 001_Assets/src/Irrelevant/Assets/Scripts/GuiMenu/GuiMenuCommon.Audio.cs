/*
 * Plays the menus' click sound through one audio source, which is created on the first click and
 * kept across scene loads, and sets its clip again before each play.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.GuiMenu
{
	public static partial class GuiMenuCommon
	{
		/// <summary>The menus' click sound, played by one audio source kept across levels.</summary>
		public static class Audio
		{
			private static AudioSource source;

			public static void OnClick()
			{
				if (source == null)
				{
					GameObject audioObject = new GameObject("GuiMenuCommonAudio");
					// Kept across loads so the source survives a level change. Otherwise the
					// destroyed source would test null and the next click would build a new one.
					UnityEngine.Object.DontDestroyOnLoad(audioObject);
					source = audioObject.AddComponent<AudioSource>();
					source.playOnAwake = false;
					source.loop = false;
				}
				source.clip = global::Assets.Scripts.AudioSources.Instance.GetClip(global::Assets.Scripts.AudioManager.AudioSrc.MenuClick);
				source.Play();
			}
		}
	}
}
