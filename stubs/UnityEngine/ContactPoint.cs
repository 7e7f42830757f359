// Stand-in for the Unity engine (not available here): UnityEngine.ContactPoint, where two colliders touch (the middle of their overlap).
namespace UnityEngine
{
	public struct ContactPoint
	{
		private Vector3 m_Point;

		internal ContactPoint(Vector3 point)
		{
			m_Point = point;
		}

		public Vector3 point
		{
			get { return m_Point; }
		}
	}
}
