// Stand-in for the Unity engine (not available here): UnityEngine.GUIUtility, GUI coordinate helpers and control state.
namespace UnityEngine
{
	public static class GUIUtility
	{
		public static int hotControl { get; set; }

		public static int keyboardControl { get; set; }

		// From the current group's coordinates to the screen's GUI coordinates (through GUI.matrix).
		public static Vector2 GUIToScreenPoint(Vector2 guiPoint)
		{
			Vector2 offset = GUI.GroupOffset;
			Vector3 screen = GUI.matrix.MultiplyPoint3x4(new Vector3(guiPoint.x + offset.x, guiPoint.y + offset.y, 0f));
			return new Vector2(screen.x, screen.y);
		}

		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint)
		{
			Vector3 local = GUI.matrix.inverse.MultiplyPoint3x4(new Vector3(screenPoint.x, screenPoint.y, 0f));
			Vector2 offset = GUI.GroupOffset;
			return new Vector2(local.x - offset.x, local.y - offset.y);
		}

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector2 pivot = GUI.GroupOffset + pivotPoint;
			Vector3 pivot3 = new Vector3(pivot.x, pivot.y, 0f);
			Matrix4x4 turn = Matrix4x4.TRS(pivot3, Quaternion.Euler(0f, 0f, angle), Vector3.one) * Matrix4x4.TRS(-pivot3, Quaternion.identity, Vector3.one);
			GUI.matrix = turn * GUI.matrix;
		}

		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Vector2 pivot = GUI.GroupOffset + pivotPoint;
			Vector3 pivot3 = new Vector3(pivot.x, pivot.y, 0f);
			Matrix4x4 stretch = Matrix4x4.TRS(pivot3, Quaternion.identity, new Vector3(scale.x, scale.y, 1f)) * Matrix4x4.TRS(-pivot3, Quaternion.identity, Vector3.one);
			GUI.matrix = stretch * GUI.matrix;
		}
	}
}
