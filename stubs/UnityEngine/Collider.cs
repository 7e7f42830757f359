// Stand-in for the Unity engine (not available here): UnityEngine.Collider, a shape tested by its world bounds (see Physics).
namespace UnityEngine
{
	public class Collider : Component
	{
		private bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set { enabledValue = value; }
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform step = transform; step != null; step = step.parent)
				{
					Rigidbody body = step.GetComponent<Rigidbody>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		// The world axis-aligned box around the collider; a plain Collider (or MeshCollider) is the unit cube of its transform.
		public Bounds bounds
		{
			get { return WorldBounds(); }
		}

		internal virtual Bounds WorldBounds()
		{
			return LocalBoxBounds(Vector3.one);
		}

		internal Bounds LocalBoxBounds(Vector3 size)
		{
			Transform frame = transform;
			Vector3 half = size * 0.5f;
			Bounds result = new Bounds(frame.TransformPoint(Vector3.zero), Vector3.zero);
			for (int corner = 0; corner < 8; corner++)
			{
				Vector3 offset = new Vector3((corner & 1) == 0 ? -half.x : half.x, (corner & 2) == 0 ? -half.y : half.y, (corner & 4) == 0 ? -half.z : half.z);
				result.Encapsulate(frame.TransformPoint(offset));
			}
			return result;
		}
	}
}
