// Stand-in for the Unity engine (not available here): UnityEngine.Mesh; no mesh data here, only its bounds.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Bounds bounds { get; set; }
	}
}
