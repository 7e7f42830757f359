// Stand-in for the Unity engine (not available here): UnityEngine.Transform, position, rotation, scale and the parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Vector3 localPositionValue = new Vector3(0f, 0f, 0f);
		private Quaternion localRotationValue = new Quaternion(0f, 0f, 0f, 1f);
		private Vector3 localScaleValue = new Vector3(1f, 1f, 1f);
		private Transform parentValue;
		private readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return localPositionValue; }
			set { localPositionValue = value; }
		}

		public Quaternion localRotation
		{
			get { return localRotationValue; }
			set { localRotationValue = Quaternion.Normalize(value); }
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
			set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			// Each axis here is the parent's lossy scale times the local scale, whatever the
			// rotations, unlike Unity, which derives lossyScale from the world matrix: with a
			// parent scaled (2, 1, 1) and a child turned 90° about z, this gives (2, 1, 1) where
			// Unity gives about (1, 2, 1).
			get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		// worldPositionStays keeps the world position, rotation and (roughly) scale, as the parent setter does.
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			for (Transform step = parent; step != null; step = step.parentValue)
			{
				if (step == this)
				{
					Debug.LogError("SetParent: a transform cannot be its own ancestor");
					return;
				}
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			SetParentInternal(parent);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
				localScaleValue = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
			if (gameObject != null)
			{
				gameObject.RefreshTree();
			}
		}

		internal void SetParentInternal(Transform parent)
		{
			if (parentValue != null)
			{
				parentValue.children.Remove(this);
			}
			parentValue = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
		}

		internal Transform[] ChildArray()
		{
			return children.ToArray();
		}

		public Transform root
		{
			get
			{
				Transform step = this;
				while (step.parentValue != null)
				{
					step = step.parentValue;
				}
				return step;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			// An index out of range throws the list's ArgumentOutOfRangeException here, unlike
			// Unity, which throws a UnityException.
			return children[index];
		}

		// Find: a descendant by path of child names ("a/b").
		public Transform Find(string name)
		{
			Transform step = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in step.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				step = next;
			}
			return step;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public IEnumerator GetEnumerator()
		{
			// Enumerates a copy of the child list taken now, so children added, removed or moved
			// during the loop do not change what is visited, unlike Unity, whose enumerator reads
			// the live children by index.
			return children.ToArray().GetEnumerator();
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.World)
			{
				position = position + translation;
			}
			else
			{
				position = position + TransformDirection(translation);
			}
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
			{
				localRotation = localRotationValue * turn;
			}
			else
			{
				rotation = turn * rotation;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			Rotate(axis, angle, Space.Self);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self)
			{
				localRotation = localRotationValue * turn;
			}
			else
			{
				rotation = turn * rotation;
			}
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 local = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, position);
			return parentValue == null ? local : parentValue.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 local = parentValue == null ? position : parentValue.InverseTransformPoint(position);
			Vector3 unrotated = Quaternion.Inverse(localRotationValue) * (local - localPositionValue);
			return new Vector3(Divide(unrotated.x, localScaleValue.x), Divide(unrotated.y, localScaleValue.y), Divide(unrotated.z, localScaleValue.z));
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		private static float Divide(float value, float by)
		{
			return by == 0f ? 0f : value / by;
		}
	}
}
