// Stand-in for the Unity engine (not available here): UnityEngine.MeshFilter, the mesh of an object.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		private Mesh meshValue;
		// The instance id of the filter that made meshValue its own copy (Unity copies on first use of mesh).
		private int meshOwnerId;

		public Mesh sharedMesh
		{
			get { return meshValue; }
			set { meshValue = value; }
		}

		public Mesh mesh
		{
			get
			{
				if (meshOwnerId != GetInstanceID())
				{
					Mesh own = new Mesh();
					if (meshValue != null)
					{
						own.name = meshValue.name + " Instance";
						own.vertices = meshValue.vertices;
						own.triangles = meshValue.triangles;
						own.uv = meshValue.uv;
						own.bounds = meshValue.bounds;
					}
					meshValue = own;
					meshOwnerId = GetInstanceID();
				}
				return meshValue;
			}
			set
			{
				meshValue = value;
				meshOwnerId = GetInstanceID();
			}
		}
	}
}
