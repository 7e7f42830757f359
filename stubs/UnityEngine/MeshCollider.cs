// Stand-in for the Unity engine (not available here): UnityEngine.MeshCollider, with no mesh here: the unit cube of its transform.
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public bool convex { get; set; }
	}
}
