// Stand-in for the Unity engine (not available here): UnityEngine.Collision, what OnCollisionEnter/Stay receive (seen from one side).
namespace UnityEngine
{
	public class Collision
	{
		private readonly Collider other;
		private readonly ContactPoint[] contactPoints;

		internal Collision(Collider other, ContactPoint[] contactPoints)
		{
			this.other = other;
			this.contactPoints = contactPoints;
		}

		// The other collider.
		public Collider collider
		{
			get { return other; }
		}

		public ContactPoint[] contacts
		{
			get { return contactPoints; }
		}
	}
}
