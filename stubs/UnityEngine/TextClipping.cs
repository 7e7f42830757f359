// Stand-in for the Unity engine (not available here): UnityEngine.TextClipping, what a GUIStyle does with text too long for its rect.
namespace UnityEngine
{
	public enum TextClipping
	{
		Overflow = 0,
		Clip = 1
	}
}
