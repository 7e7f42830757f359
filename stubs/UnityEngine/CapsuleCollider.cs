// Stand-in for the Unity engine (not available here): UnityEngine.CapsuleCollider, tested by the box around the capsule.
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		private Vector3 centerValue = new Vector3(0f, 0f, 0f);
		private float radiusValue = 0.5f;
		private float heightValue = 2f;
		private int directionValue = 1;

		public Vector3 center
		{
			get { return centerValue; }
			set { centerValue = value; }
		}

		public float radius
		{
			get { return radiusValue; }
			set { radiusValue = value; }
		}

		public float height
		{
			get { return heightValue; }
			set { heightValue = value; }
		}

		// 0, 1, 2: the capsule's length runs along X, Y or Z.
		public int direction
		{
			get { return directionValue; }
			set { directionValue = value; }
		}

		internal override Bounds WorldBounds()
		{
			float length = Mathf.Max(heightValue, 2f * radiusValue);
			float width = 2f * radiusValue;
			Vector3 size = new Vector3(width, width, width);
			size[directionValue] = length;
			return LocalBoxBounds(centerValue, size);
		}
	}
}
