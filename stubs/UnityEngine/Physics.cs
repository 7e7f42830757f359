// Stand-in for the Unity engine (not available here): UnityEngine.Physics, queries and contact messages by collider bounds; no forces.
// Queries test the world boxes of the scene's active colliders (ray/box; a sphere cast is a ray against boxes grown by
// the radius).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		private static Vector3 gravityValue = new Vector3(0f, -9.81f, 0f);
		private static readonly HashSet<long> ignoredPairs = new HashSet<long>();
		private static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

		public static Vector3 gravity
		{
			get { return gravityValue; }
			set { gravityValue = value; }
		}

		public static bool Raycast(Vector3 origin, Vector3 direction)
		{
			RaycastHit hitInfo;
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			RaycastHit hitInfo;
			return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hitInfo;
			return Raycast(origin, direction, out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(origin, direction, 0f, distance, layerMask, out hitInfo);
		}

		public static bool Raycast(Ray ray)
		{
			RaycastHit hitInfo;
			return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, float distance)
		{
			RaycastHit hitInfo;
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, float distance, int layerMask)
		{
			RaycastHit hitInfo;
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		public static RaycastHit[] RaycastAll(Ray ray)
		{
			return RaycastAll(ray.origin, ray.direction, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			return RaycastAll(ray.origin, ray.direction, distance, DefaultRaycastLayers);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			return RaycastAll(ray.origin, ray.direction, distance, layerMask);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction)
		{
			return RaycastAll(origin, direction, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
		{
			return RaycastAll(origin, direction, distance, DefaultRaycastLayers);
		}

		// Every hit, nearest first.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			List<RaycastHit> hits = Hits(origin, direction, 0f, distance, layerMask);
			hits.Sort(delegate(RaycastHit a, RaycastHit b) { return a.distance.CompareTo(b.distance); });
			return hits.ToArray();
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo)
		{
			return SphereCast(origin, radius, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return SphereCast(origin, radius, direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(origin, direction, radius, distance, layerMask, out hitInfo);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			IgnoreCollision(collider1, collider2, true);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			long key = PairKey(collider1, collider2);
			if (ignore)
			{
				ignoredPairs.Add(key);
			}
			else
			{
				ignoredPairs.Remove(key);
			}
		}

		private static bool Cast(Vector3 origin, Vector3 direction, float radius, float distance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit hit in Hits(origin, direction, radius, distance, layerMask))
			{
				if (!found || hit.distance < hitInfo.distance)
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		private static List<RaycastHit> Hits(Vector3 origin, Vector3 direction, float radius, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 unit = direction.normalized;
			if (unit == Vector3.zero)
			{
				return hits;
			}
			foreach (Collider collider in LiveColliders())
			{
				if (((1 << collider.gameObject.layer) & layerMask) == 0)
				{
					continue;
				}
				Bounds box = collider.bounds;
				Bounds grown = box;
				grown.Expand(2f * radius);
				float entry;
				Vector3 normal;
				if (RayBox(origin, unit, grown, out entry, out normal) && entry <= distance)
				{
					RaycastHit hit = new RaycastHit();
					hit.distance = entry;
					hit.normal = normal;
					hit.point = radius > 0f ? box.ClosestPoint(origin + unit * entry) : origin + unit * entry;
					hit.collider = collider;
					hits.Add(hit);
				}
			}
			return hits;
		}

		// Slab test; a ray starting inside the box does not hit it (as with Unity's convex colliders).
		private static bool RayBox(Vector3 origin, Vector3 direction, Bounds box, out float entry, out Vector3 normal)
		{
			entry = 0f;
			normal = Vector3.zero;
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			Vector3 low = box.min;
			Vector3 high = box.max;
			for (int axis = 0; axis < 3; axis++)
			{
				float start = origin[axis];
				float step = direction[axis];
				if (Math.Abs(step) < 1e-8f)
				{
					if (start < low[axis] || start > high[axis])
					{
						return false;
					}
					continue;
				}
				float t1 = (low[axis] - start) / step;
				float t2 = (high[axis] - start) / step;
				float side = -1f;
				if (t1 > t2)
				{
					float swap = t1;
					t1 = t2;
					t2 = swap;
					side = 1f;
				}
				if (t1 > near)
				{
					near = t1;
					normal = Vector3.zero;
					normal[axis] = side;
				}
				far = Math.Min(far, t2);
				if (near > far)
				{
					return false;
				}
			}
			if (near < 0f)
			{
				return false;
			}
			entry = near;
			return true;
		}

		private static List<Collider> LiveColliders()
		{
			List<Collider> live = new List<Collider>();
			foreach (Object found in EngineHost.FindLive(typeof(Collider)))
			{
				Collider collider = (Collider)found;
				if (collider.enabled)
				{
					live.Add(collider);
				}
			}
			return live;
		}

		private static long PairKey(Collider a, Collider b)
		{
			long first = Math.Min(a.GetInstanceID(), b.GetInstanceID());
			long second = Math.Max(a.GetInstanceID(), b.GetInstanceID());
			return (first << 32) | (second & 0xffffffffL);
		}

		internal static void Reset()
		{
			gravityValue = new Vector3(0f, -9.81f, 0f);
			ignoredPairs.Clear();
			touching.Clear();
		}

		// After each frame's LateUpdate: pairs of live colliders with a Rigidbody on either side whose boxes overlap get
		// OnCollisionEnter/Stay/Exit (OnTriggerEnter/Stay/Exit when either is a trigger), sent to both sides.
		internal static void StepContacts()
		{
			List<Collider> live = LiveColliders();
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i];
					Collider b = live[j];
					Rigidbody bodyA = a.attachedRigidbody;
					Rigidbody bodyB = b.attachedRigidbody;
					if ((bodyA == null && bodyB == null) || (bodyA != null && bodyA == bodyB))
					{
						continue;
					}
					long key = PairKey(a, b);
					if (ignoredPairs.Contains(key) || !a.bounds.Intersects(b.bounds))
					{
						continue;
					}
					now[key] = new Collider[] { a, b };
				}
			}
			Dictionary<long, Collider[]> before = touching;
			touching = now;
			foreach (KeyValuePair<long, Collider[]> pair in now)
			{
				SendPair(pair.Value[0], pair.Value[1], before.ContainsKey(pair.Key) ? "Stay" : "Enter");
			}
			foreach (KeyValuePair<long, Collider[]> pair in before)
			{
				if (!now.ContainsKey(pair.Key) && pair.Value[0] != null && pair.Value[1] != null)
				{
					SendPair(pair.Value[0], pair.Value[1], "Exit");
				}
			}
		}

		private static void SendPair(Collider a, Collider b, string stage)
		{
			if (a.isTrigger || b.isTrigger)
			{
				SendTo(a, "OnTrigger" + stage, b);
				SendTo(b, "OnTrigger" + stage, a);
				return;
			}
			Bounds boxA = a.bounds;
			Bounds boxB = b.bounds;
			Vector3 point = (Vector3.Max(boxA.min, boxB.min) + Vector3.Min(boxA.max, boxB.max)) * 0.5f;
			Vector3 velocityA = a.attachedRigidbody != null ? a.attachedRigidbody.velocity : Vector3.zero;
			Vector3 velocityB = b.attachedRigidbody != null ? b.attachedRigidbody.velocity : Vector3.zero;
			Vector3 normalA = (boxA.center - boxB.center).normalized;
			SendTo(a, "OnCollision" + stage, new Collision(b, new ContactPoint[] { new ContactPoint(point, normalA, a, b) }, velocityA - velocityB));
			SendTo(b, "OnCollision" + stage, new Collision(a, new ContactPoint[] { new ContactPoint(point, -normalA, b, a) }, velocityB - velocityA));
		}

		// To the collider's object and, when it is another one, to its Rigidbody's object; disabled scripts included.
		private static void SendTo(Collider receiver, string message, object argument)
		{
			if (receiver.engineDestroyed || !receiver.gameObject.activeInHierarchy)
			{
				return;
			}
			Messenger.SendToObject(receiver.gameObject, message, argument);
			Rigidbody body = receiver.attachedRigidbody;
			if (body != null && body.gameObject != receiver.gameObject && body.gameObject.activeInHierarchy)
			{
				Messenger.SendToObject(body.gameObject, message, argument);
			}
		}
	}
}
