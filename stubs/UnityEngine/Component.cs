// Stand-in for the Unity engine (not available here): UnityEngine.Component, a part of a GameObject.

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

		public bool CompareTag(string tag)
		{
			return attachedObject.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return attachedObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return attachedObject.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return attachedObject.GetComponentsInChildren<T>(includeInactive);
		}

		// The old shortcuts to a component of the same object.
		public Renderer renderer
		{
			get { return attachedObject.renderer; }
		}

		public GUIText guiText
		{
			get { return attachedObject.guiText; }
		}
	}
}
