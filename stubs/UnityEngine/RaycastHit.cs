// Stand-in for the Unity engine (not available here): UnityEngine.RaycastHit, what a physics query hit (filled by Physics).
namespace UnityEngine
{
	public struct RaycastHit
	{
		private Vector3 m_Point;
		private float m_Distance;
		private Collider m_Collider;

		public Vector3 point
		{
			get { return m_Point; }
			set { m_Point = value; }
		}

		public float distance
		{
			get { return m_Distance; }
			set { m_Distance = value; }
		}

		public Collider collider
		{
			get { return m_Collider; }
			set { m_Collider = value; }
		}

		public Transform transform
		{
			get
			{
				if (m_Collider == null)
				{
					return null;
				}
				return m_Collider.transform;
			}
		}
	}
}
