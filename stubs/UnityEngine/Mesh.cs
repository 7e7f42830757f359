// Stand-in for the Unity engine (not available here): UnityEngine.Mesh, vertices and triangles (kept, not drawn).
namespace UnityEngine
{
	public class Mesh : Object
	{
		private Vector3[] vertexList = new Vector3[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])vertexList.Clone(); }
			set
			{
				vertexList = value == null ? new Vector3[0] : (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}

		public int[] triangles { get; set; }

		public Vector2[] uv { get; set; }

		public Bounds bounds { get; set; }

		public int vertexCount
		{
			get { return vertexList.Length; }
		}

		public void RecalculateBounds()
		{
			if (vertexList.Length == 0)
			{
				bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Bounds box = new Bounds(vertexList[0], Vector3.zero);
			for (int i = 1; i < vertexList.Length; i++)
			{
				box.Encapsulate(vertexList[i]);
			}
			bounds = box;
		}

		public void Clear()
		{
			vertexList = new Vector3[0];
			triangles = null;
			uv = null;
			bounds = new Bounds(Vector3.zero, Vector3.zero);
		}
	}
}
