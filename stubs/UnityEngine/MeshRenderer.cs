// Stand-in for the Unity engine (not available here): UnityEngine.MeshRenderer, the renderer of a mesh.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
