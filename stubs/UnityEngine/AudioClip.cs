// Stand-in for the Unity engine (not available here): UnityEngine.AudioClip, a sound known by its name and length (nothing is played).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip()
		{
		}

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		// Seconds; 0 for a placeholder whose length is unknown.
		public float length { get; set; }
	}
}
