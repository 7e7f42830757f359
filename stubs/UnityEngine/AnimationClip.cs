// Stand-in for the Unity engine (not available here): UnityEngine.AnimationClip, an animation known by its name and length.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public AnimationClip()
		{
			frameRate = 60f;
		}

		public float length { get; set; }

		public float frameRate { get; set; }

		public WrapMode wrapMode { get; set; }
	}
}
