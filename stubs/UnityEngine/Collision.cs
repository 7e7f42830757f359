// Stand-in for the Unity engine (not available here): UnityEngine.Collision, what OnCollisionEnter/Stay/Exit receive (seen from one side).
namespace UnityEngine
{
	public class Collision
	{
		private readonly Collider other;
		private readonly ContactPoint[] contactPoints;
		private readonly Vector3 relative;

		internal Collision(Collider other, ContactPoint[] contactPoints, Vector3 relativeVelocity)
		{
			this.other = other;
			this.contactPoints = contactPoints;
			relative = relativeVelocity;
		}

		// The other collider.
		public Collider collider
		{
			get { return other; }
		}

		public GameObject gameObject
		{
			get { return other.gameObject; }
		}

		public Transform transform
		{
			get { return other.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return other.attachedRigidbody; }
		}

		public ContactPoint[] contacts
		{
			get { return contactPoints; }
		}

		public Vector3 relativeVelocity
		{
			get { return relative; }
		}
	}
}
