// Stand-in for the Unity engine (not available here): UnityEngine.HideFlags, editor visibility flags of an object (kept, no effect here).
namespace UnityEngine
{
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSave = 4,
		NotEditable = 8,
		HideAndDontSave = 13
	}
}
