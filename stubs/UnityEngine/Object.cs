// Stand-in for the Unity engine (not available here): UnityEngine.Object, the base of engine objects (name, id, Instantiate, Destroy, Find*, null checks of destroyed objects).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of the engine objects. Identity comes from a counter-assigned instance id. Equality,
	/// the bool conversion and the == operator treat a destroyed object as null. Instantiate clones
	/// through GameObject.CloneTree and rewires the copied fields. Destroy and the Find methods
	/// hand off to EngineHost.
	/// </summary>
	public class Object
	{
		private static int nextInstanceId = 1;

		private string objectName = "";
		private int instanceId;
		internal bool engineDestroyed;

		public Object()
		{
			instanceId = nextInstanceId++;
		}

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			Object otherObject = other as Object;
			if (otherObject == null && other != null)
			{
				return false;
			}
			return this == otherObject;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		private static bool IsNull(Object target)
		{
			return ReferenceEquals(target, null) || target.engineDestroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		// Instantiate: a GameObject (or a component's GameObject) is cloned with its children and components;
		// the clone's components get the original's serialized fields, with references to the original's own
		// objects pointed at the clone's. Awake/OnEnable run on the clone when it is active.
		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		private static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject sourceObject = original as GameObject;
			Component sourceComponent = original as Component;
			if (sourceComponent != null)
			{
				sourceObject = sourceComponent.gameObject;
			}
			if (sourceObject == null)
			{
				// Any object that is neither a GameObject nor a component is copied with
				// MemberwiseClone, so its reference-type fields are shared with the original,
				// unlike Unity, which copies the object's serialized data.
				Object copy = (Object)original.MemberwiseClone();
				copy.instanceId = nextInstanceId++;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = sourceObject.CloneTree(map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform))
				{
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			root.name = sourceObject.name + "(Clone)";
			root.transform.position = placed ? position : sourceObject.transform.position;
			root.transform.rotation = placed ? rotation : sourceObject.transform.rotation;
			root.RefreshTree();
			if (sourceComponent != null)
			{
				return map[sourceComponent];
			}
			return root;
		}

		// Engine components (namespace UnityEngine) keep all their settings; game scripts keep what Unity
		// serializes: public fields.
		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Behaviour fromBehaviour = from as Behaviour;
			if (fromBehaviour != null)
			{
				((Behaviour)to).SetEnabledQuietly(fromBehaviour.enabled);
			}
			for (Type type = from.GetType(); type != null && !IsCoreType(type); type = type.BaseType)
			{
				bool engineType = type.Namespace == "UnityEngine";
				FieldInfo[] fields = type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				foreach (FieldInfo field in fields)
				{
					if (!engineType)
					{
						// Non-public fields are skipped even when marked [SerializeField], unlike
						// Unity, which copies those too.
						if (!field.IsPublic || field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsInitOnly)
						{
							continue;
						}
					}
					field.SetValue(to, MapValue(field.GetValue(from), map));
				}
			}
		}

		private static bool IsCoreType(Type type)
		{
			return type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(Transform) || type == typeof(object);
		}

		private static object MapValue(object value, Dictionary<Object, Object> map)
		{
			Object target = value as Object;
			if (target != null)
			{
				Object mapped;
				if (map.TryGetValue(target, out mapped))
				{
					return mapped;
				}
				return value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					if (copy.GetValue(i) is Object)
					{
						copy.SetValue(MapValue(copy.GetValue(i), map), i);
					}
				}
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
				{
					list.Add(MapValue(item, map));
				}
				return list;
			}
			// Other reference values, such as instances of a [Serializable] class, are shared with
			// the original here, whereas Unity gives the clone its own copy.
			return value;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		// Destroyed at the end of the frame in which the delay (game time) has passed.
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
			{
				return;
			}
			EngineHost.QueueDestroy(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject gameObject = target as GameObject;
			Component component = target as Component;
			if (component != null)
			{
				gameObject = component.gameObject;
			}
			if (gameObject != null)
			{
				gameObject.transform.root.gameObject.engineKept = true;
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			if (found.Length == 0)
			{
				return null;
			}
			return found[0];
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		// Returns an array of the type asked for (so callers may cast it to, say, Helicopter[]),
		// holding the live objects of active GameObjects in creation order.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = EngineHost.FindLive(type);
			Array array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				array.SetValue(found[i], i);
			}
			return (Object[])array;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return (T[])FindObjectsOfType(typeof(T));
		}
	}
}
