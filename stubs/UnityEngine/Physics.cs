// Stand-in for the Unity engine (not available here): UnityEngine.Physics, queries and contact messages by collider bounds; no forces.
// Queries test the world boxes of the scene's active colliders (ray/box; a sphere cast is a ray against boxes grown by
// the radius).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		private static HashSet<long> touching = new HashSet<long>();

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hitInfo;
			return Raycast(origin, direction, out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(origin, direction, 0f, distance, layerMask, out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(origin, direction, radius, distance, layerMask, out hitInfo);
		}

		// The nearest hit.
		private static bool Cast(Vector3 origin, Vector3 direction, float radius, float distance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			Vector3 unit = direction.normalized;
			if (unit == Vector3.zero)
			{
				return false;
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
				if (RayBox(origin, unit, grown, out entry) && entry <= distance && (!found || entry < hitInfo.distance))
				{
					hitInfo.distance = entry;
					hitInfo.point = radius > 0f ? box.ClosestPoint(origin + unit * entry) : origin + unit * entry;
					hitInfo.collider = collider;
					found = true;
				}
			}
			return found;
		}

		// Slab test; a ray starting inside the box does not hit it (as with Unity's convex colliders).
		private static bool RayBox(Vector3 origin, Vector3 direction, Bounds box, out float entry)
		{
			entry = 0f;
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
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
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

		internal static void Reset()
		{
			touching.Clear();
		}

		// After each frame's LateUpdate: pairs of live colliders with a Rigidbody on either side whose boxes overlap get
		// OnCollisionEnter (the first frame) or OnCollisionStay, sent to both sides. Each collider's box and Rigidbody are
		// found once a frame.
		internal static void StepContacts()
		{
			List<Collider> live = LiveColliders();
			int count = live.Count;
			Bounds[] boxes = new Bounds[count];
			Rigidbody[] bodies = new Rigidbody[count];
			for (int i = 0; i < count; i++)
			{
				boxes[i] = live[i].bounds;
				bodies[i] = live[i].attachedRigidbody;
			}
			List<Collider[]> pairs = new List<Collider[]>();
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < count; i++)
			{
				for (int j = i + 1; j < count; j++)
				{
					if ((bodies[i] == null && bodies[j] == null) || (bodies[i] != null && bodies[i] == bodies[j]) || !boxes[i].Intersects(boxes[j]))
					{
						continue;
					}
					pairs.Add(new Collider[] { live[i], live[j] });
					now.Add(PairKey(live[i], live[j]));
				}
			}
			HashSet<long> before = touching;
			touching = now;
			foreach (Collider[] pair in pairs)
			{
				string message = before.Contains(PairKey(pair[0], pair[1])) ? "OnCollisionStay" : "OnCollisionEnter";
				Bounds boxA = pair[0].bounds;
				Bounds boxB = pair[1].bounds;
				Vector3 point = (Vector3.Max(boxA.min, boxB.min) + Vector3.Min(boxA.max, boxB.max)) * 0.5f;
				SendTo(pair[0], message, new Collision(pair[1], new ContactPoint[] { new ContactPoint(point) }));
				SendTo(pair[1], message, new Collision(pair[0], new ContactPoint[] { new ContactPoint(point) }));
			}
		}

		private static long PairKey(Collider a, Collider b)
		{
			long first = Math.Min(a.GetInstanceID(), b.GetInstanceID());
			long second = Math.Max(a.GetInstanceID(), b.GetInstanceID());
			return (first << 32) | (second & 0xffffffffL);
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
