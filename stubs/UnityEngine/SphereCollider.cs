// Stand-in for the Unity engine (not available here): UnityEngine.SphereCollider, tested by the box around the sphere.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		private Vector3 centerValue = new Vector3(0f, 0f, 0f);
		private float radiusValue = 0.5f;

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

		internal override Bounds WorldBounds()
		{
			Vector3 scale = transform.lossyScale;
			float largest = Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
			float diameter = 2f * radiusValue * largest;
			return new Bounds(transform.TransformPoint(centerValue), new Vector3(diameter, diameter, diameter));
		}
	}
}
