// Stand-in for the Unity engine (not available here): UnityEngine.LightType, the kind of a light.
namespace UnityEngine
{
	public enum LightType
	{
		Spot = 0,
		Directional = 1,
		Point = 2,
		Area = 3
	}
}
