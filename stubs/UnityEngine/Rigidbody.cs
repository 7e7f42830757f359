// Stand-in for the Unity engine (not available here): UnityEngine.Rigidbody, a body's settings and velocity; nothing is simulated.
// Forces change the velocity only; a Rigidbody marks its colliders for the contact messages (see Physics).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		private Vector3 velocityValue;
		private Vector3 angularVelocityValue;
		private float massValue = 1f;
		private bool gravity = true;
		private bool sleeping;

		public Vector3 velocity
		{
			get { return velocityValue; }
			set { velocityValue = value; }
		}

		public Vector3 angularVelocity
		{
			get { return angularVelocityValue; }
			set { angularVelocityValue = value; }
		}

		public bool isKinematic { get; set; }

		public bool useGravity
		{
			get { return gravity; }
			set { gravity = value; }
		}

		public float mass
		{
			get { return massValue; }
			set { massValue = value; }
		}

		public float drag { get; set; }

		public float angularDrag { get; set; }

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocityValue = velocityValue + Change(force, mode);
			sleeping = false;
		}

		public void AddTorque(Vector3 torque)
		{
			AddTorque(torque, ForceMode.Force);
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			angularVelocityValue = angularVelocityValue + Change(torque, mode);
			sleeping = false;
		}

		// The velocity change one physics step of this force gives.
		private Vector3 Change(Vector3 force, ForceMode mode)
		{
			float safeMass = massValue > 0f ? massValue : 1f;
			switch (mode)
			{
				case ForceMode.Impulse:
					return force / safeMass;
				case ForceMode.VelocityChange:
					return force;
				case ForceMode.Acceleration:
					return force * Time.fixedDeltaTime;
				default:
					return force * (Time.fixedDeltaTime / safeMass);
			}
		}

		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}

		public void MoveRotation(Quaternion rot)
		{
			transform.rotation = rot;
		}

		public void Sleep()
		{
			sleeping = true;
		}

		public void WakeUp()
		{
			sleeping = false;
		}

		public bool IsSleeping()
		{
			return sleeping;
		}
	}
}
