// Stand-in for the Unity engine (not available here): UnityEngine.GameObject, a scene object holding a Transform and components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		private static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

		private readonly List<Component> components = new List<Component>();
		private Transform ownTransform;
		private bool activeSelfValue = true;
		private string tagValue = "Untagged";
		private int layerValue;
		// False for prefab templates loaded by Resources: they get no messages and are not found.
		internal bool engineInScene;
		internal bool engineKept;

		public GameObject() : this("New Game Object", true)
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool engineInScene)
		{
			this.name = name;
			this.engineInScene = engineInScene;
			ownTransform = new Transform();
			ownTransform.Attach(this);
			components.Add(ownTransform);
			if (engineInScene)
			{
				EngineHost.Register(this);
			}
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public bool activeSelf
		{
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!engineInScene || !activeSelfValue)
				{
					return false;
				}
				Transform parent = ownTransform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		// The old Unity 3 property: reads activeInHierarchy, writes SetActive.
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
			{
				return;
			}
			activeSelfValue = value;
			RefreshTree();
		}

		public string tag
		{
			get { return tagValue; }
			// Any string is kept as the tag in this stub, unlike Unity, which throws when the tag
			// is not defined in the project's tag list.
			set { tagValue = value; }
		}

		public bool CompareTag(string tag)
		{
			// This stub does a plain string comparison, so an undefined tag just gives false,
			// unlike Unity, which logs an error for a tag that is not defined.
			return tagValue == tag;
		}

		public int layer
		{
			get { return layerValue; }
			// Any int is stored here, unlike Unity, which accepts only layers 0 to 31 and logs an
			// error for anything else.
			set { layerValue = value; }
		}

		internal List<Component> ComponentList
		{
			get { return components; }
		}

		// Awake, OnEnable and OnDisable for this object and its children after a change of activity.
		internal void RefreshTree()
		{
			Component[] own = components.ToArray();
			foreach (Component component in own)
			{
				if (!component.engineDestroyed)
				{
					component.RefreshState();
				}
			}
			foreach (Transform child in ownTransform.ChildArray())
			{
				child.gameObject.RefreshTree();
			}
		}

		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name, true);
			copy.activeSelfValue = activeSelfValue;
			copy.tagValue = tagValue;
			copy.layerValue = layerValue;
			map[this] = copy;
			map[ownTransform] = copy.ownTransform;
			copy.ownTransform.localPosition = ownTransform.localPosition;
			copy.ownTransform.localRotation = ownTransform.localRotation;
			copy.ownTransform.localScale = ownTransform.localScale;
			foreach (Component component in components)
			{
				if (!(component is Transform) && !component.engineDestroyed)
				{
					map[component] = copy.AddComponentInternal(component.GetType(), false);
				}
			}
			foreach (Transform child in ownTransform.ChildArray())
			{
				GameObject childCopy = child.gameObject.CloneTree(map);
				childCopy.ownTransform.SetParentInternal(copy.ownTransform);
			}
			return copy;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return AddComponentInternal(componentType, true);
		}

		// The old API by class name; an unknown name gives null with an error, as Unity does.
		public Component AddComponent(string className)
		{
			Type type = FindComponentType(className);
			if (type == null)
			{
				Debug.LogError("AddComponent: no component class named " + className);
				return null;
			}
			return AddComponent(type);
		}

		internal Component AddComponentInternal(Type componentType, bool awaken)
		{
			if (componentType == typeof(Transform))
			{
				return ownTransform;
			}
			Component component = (Component)Activator.CreateInstance(componentType, true);
			// Unity's serializer gives a script's public array fields an empty array, never null.
			if (component is MonoBehaviour)
			{
				foreach (FieldInfo field in componentType.GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (field.FieldType.IsArray && !field.IsInitOnly && field.GetValue(component) == null)
					{
						field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
					}
				}
			}
			component.Attach(this);
			components.Add(component);
			if (engineInScene)
			{
				EngineHost.Register(component);
			}
			if (awaken)
			{
				component.RefreshState();
			}
			return component;
		}

		// A component class by name (simple or full), searched in every loaded assembly.
		internal static Type FindComponentType(string className)
		{
			Type found;
			if (componentTypes.TryGetValue(className, out found))
			{
				return found;
			}
			found = SearchComponentType(className);
			if (found != null)
			{
				componentTypes[className] = found;
			}
			return found;
		}

		private static Type SearchComponentType(string className)
		{
			Type found = null;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type type in types)
				{
					if (type != null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && (type.FullName == className || type.Name == className))
					{
						if (type.FullName == className)
						{
							return type;
						}
						if (found == null)
						{
							found = type;
						}
					}
				}
			}
			return found;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in components)
			{
				if (!component.engineDestroyed && type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component component in components)
			{
				if (!component.engineDestroyed && component.GetType().Name == type)
				{
					return component;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component component in components)
			{
				if (!component.engineDestroyed && component is T)
				{
					found.Add((T)(object)component);
				}
			}
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, found);
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++)
			{
				result[i] = (T)(object)found[i];
			}
			return result;
		}

		private void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && engineInScene && !activeInHierarchy)
			{
				return;
			}
			foreach (Component component in components)
			{
				if (!component.engineDestroyed && type.IsInstanceOfType(component))
				{
					found.Add(component);
				}
			}
			foreach (Transform child in ownTransform.ChildArray())
			{
				child.gameObject.CollectInChildren(type, includeInactive, found);
			}
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			bool received = Messenger.SendToObject(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// Find: an active object by name, or by path ("a/b"; a leading "/" names a root).
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject candidate in EngineHost.LiveObjects())
			{
				if (!candidate.activeInHierarchy || candidate.name != parts[parts.Length - 1])
				{
					continue;
				}
				Transform step = candidate.ownTransform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; i--)
				{
					step = step.parent;
					match = step != null && step.gameObject.name == parts[i];
				}
				if (match && name.StartsWith("/") && step.parent != null)
				{
					match = false;
				}
				if (match)
				{
					return candidate;
				}
			}
			return null;
		}

		// The old shortcuts to a component of the object.
		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public GUIText guiText
		{
			get { return GetComponent<GUIText>(); }
		}
	}
}
