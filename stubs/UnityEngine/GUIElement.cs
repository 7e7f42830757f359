// Stand-in for the Unity engine (not available here): UnityEngine.GUIElement, the base of GUITexture and GUIText,
// placed by its transform in viewport units (0..1) plus pixel offsets; screen coordinates have y up, as Input.mousePosition.
namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition)
		{
			if (!enabled || gameObject == null || !gameObject.activeInHierarchy)
			{
				return false;
			}
			return GetScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
		}

		public virtual Rect GetScreenRect()
		{
			return new Rect(0f, 0f, 0f, 0f);
		}

		// Where the transform puts the element on the screen, in pixels (y up).
		internal Vector2 ScreenAnchor()
		{
			Vector3 position = transform == null ? Vector3.zero : transform.position;
			return new Vector2(position.x * Screen.width, position.y * Screen.height);
		}

		// The line GUI's record shows for it, or null when it shows nothing.
		internal virtual GuiRecord ToRecord()
		{
			return null;
		}
	}
}
