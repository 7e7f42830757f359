// Stand-in for the Unity engine (not available here): UnityEngine.ImagePosition, where a GUIContent's image sits beside its text.
namespace UnityEngine
{
	public enum ImagePosition
	{
		ImageLeft = 0,
		ImageAbove = 1,
		ImageOnly = 2,
		TextOnly = 3
	}
}
