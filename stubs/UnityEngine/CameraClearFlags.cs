// Stand-in for the Unity engine (not available here): UnityEngine.CameraClearFlags (kept, nothing is drawn).
namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}
}
