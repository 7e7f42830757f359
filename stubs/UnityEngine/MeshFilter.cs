// Stand-in for the Unity engine (not available here): UnityEngine.MeshFilter, the mesh of an object (none in the placeholder prefabs).
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}
}
