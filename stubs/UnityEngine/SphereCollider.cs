// Stand-in for the Unity engine (not available here): UnityEngine.SphereCollider, tested by the box around the sphere.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		private float radiusValue = 0.5f;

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
			return new Bounds(transform.TransformPoint(Vector3.zero), new Vector3(diameter, diameter, diameter));
		}
	}
}
