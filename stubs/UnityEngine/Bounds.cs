// Stand-in for the Unity engine (not available here): UnityEngine.Bounds, an axis-aligned box.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A box stored as a centre and half-size extents; min and max are the centre minus and plus
	/// the extents, and Encapsulate regrows both to cover a point.
	/// </summary>
	public struct Bounds
	{
		private Vector3 m_Center;
		private Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 size
		{
			get { return m_Extents * 2f; }
		}

		public Vector3 min
		{
			get { return m_Center - m_Extents; }
		}

		public Vector3 max
		{
			get { return m_Center + m_Extents; }
		}

		public bool Intersects(Bounds bounds)
		{
			Vector3 low = min;
			Vector3 high = max;
			Vector3 otherLow = bounds.min;
			Vector3 otherHigh = bounds.max;
			return low.x <= otherHigh.x && high.x >= otherLow.x && low.y <= otherHigh.y && high.y >= otherLow.y && low.z <= otherHigh.z && high.z >= otherLow.z;
		}

		public void Encapsulate(Vector3 point)
		{
			Vector3 low = Vector3.Min(min, point);
			Vector3 high = Vector3.Max(max, point);
			m_Extents = (high - low) * 0.5f;
			m_Center = low + m_Extents;
		}

		public void Expand(float amount)
		{
			m_Extents += new Vector3(amount, amount, amount) * 0.5f;
		}

		public Vector3 ClosestPoint(Vector3 point)
		{
			return Vector3.Max(min, Vector3.Min(max, point));
		}

		public override bool Equals(object other)
		{
			if (!(other is Bounds))
			{
				return false;
			}
			Bounds b = (Bounds)other;
			return m_Center.Equals(b.m_Center) && m_Extents.Equals(b.m_Extents);
		}

		public override int GetHashCode()
		{
			return m_Center.GetHashCode() ^ (m_Extents.GetHashCode() << 2);
		}

		public override string ToString()
		{
			return "Center: " + m_Center + ", Extents: " + m_Extents;
		}
	}
}
