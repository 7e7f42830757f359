// Stand-in for the Unity engine (not available here): UnityEngine.FilterMode, how a texture is filtered.
namespace UnityEngine
{
	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}
}
