// Stand-in for the Unity engine (not available here): UnityEngine.Component, a part of a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		private GameObject attachedObject;

		internal void Attach(GameObject gameObject)
		{
			attachedObject = gameObject;
		}

		// Awake/OnEnable/OnDisable bookkeeping; only MonoBehaviour has messages.
		internal virtual void RefreshState()
		{
		}

		public GameObject gameObject
		{
			get { return attachedObject; }
		}

		public Transform transform
		{
			get { return attachedObject == null ? null : attachedObject.transform; }
		}

		public override string name
		{
			get { return attachedObject == null ? base.name : attachedObject.name; }
			set
			{
				if (attachedObject == null)
				{
					base.name = value;
				}
				else
				{
					attachedObject.name = value;
				}
			}
		}

		public string tag
		{
			get { return attachedObject.tag; }
			set { attachedObject.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return attachedObject.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return attachedObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return attachedObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return attachedObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return attachedObject.GetComponents<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return attachedObject.GetComponents(type);
		}

		public T GetComponentInChildren<T>()
		{
			return attachedObject.GetComponentInChildren<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return attachedObject.GetComponentInChildren(type);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return attachedObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return attachedObject.GetComponentsInChildren<T>(includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return attachedObject.GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return attachedObject.GetComponentsInChildren(type, includeInactive);
		}

		public void SendMessage(string methodName)
		{
			attachedObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			attachedObject.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			attachedObject.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			attachedObject.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName)
		{
			attachedObject.BroadcastMessage(methodName);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			attachedObject.BroadcastMessage(methodName, parameter);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			attachedObject.BroadcastMessage(methodName, parameter, options);
		}

		// The old shortcuts to a component of the same object.
		public Renderer renderer
		{
			get { return attachedObject.renderer; }
		}

		public AudioSource audio
		{
			get { return attachedObject.audio; }
		}

		public GUIText guiText
		{
			get { return attachedObject.guiText; }
		}

		public GUITexture guiTexture
		{
			get { return attachedObject.guiTexture; }
		}

		public Camera camera
		{
			get { return attachedObject.camera; }
		}

		public Collider collider
		{
			get { return attachedObject.collider; }
		}

		public Rigidbody rigidbody
		{
			get { return attachedObject.rigidbody; }
		}

		public Light light
		{
			get { return attachedObject.light; }
		}

		public ParticleSystem particleSystem
		{
			get { return attachedObject.particleSystem; }
		}
	}
}
