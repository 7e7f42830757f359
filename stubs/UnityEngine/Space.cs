// Stand-in for the Unity engine (not available here): UnityEngine.Space, the frame Translate and Rotate work in.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
