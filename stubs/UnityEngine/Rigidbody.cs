// Stand-in for the Unity engine (not available here): UnityEngine.Rigidbody, a body's settings; nothing is simulated.
// A Rigidbody marks its colliders for the contact messages (see Physics).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		private bool gravity = true;

		public bool isKinematic { get; set; }

		public bool useGravity
		{
			get { return gravity; }
			set { gravity = value; }
		}
	}
}
