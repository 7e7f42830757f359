// Stand-in for the Unity engine (not available here): UnityEngine.Input, keys, mouse, touches, typed text and the device's tilt as set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		private static readonly List<Touch> touchList = new List<Touch>();
		private static Vector3 mouse;
		private static string typed = "";
		private static Vector3 tilt;

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return released.Contains(key);
		}

		// Horizontal/Vertical from the arrows and WASD held; any other axis is what the host set (else 0).
		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal")
			{
				return KeyAxis(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
			}
			if (axisName == "Vertical")
			{
				return KeyAxis(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
			}
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		private static float KeyAxis(KeyCode plus, KeyCode plusAlternative, KeyCode minus, KeyCode minusAlternative)
		{
			float value = 0f;
			if (held.Contains(plus) || held.Contains(plusAlternative))
			{
				value += 1f;
			}
			if (held.Contains(minus) || held.Contains(minusAlternative))
			{
				value -= 1f;
			}
			return value;
		}

		// Screen pixels, origin at the bottom left.
		public static Vector3 mousePosition
		{
			get { return mouse; }
		}

		public static bool GetMouseButton(int button)
		{
			return held.Contains(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return pressed.Contains(KeyCode.Mouse0 + button);
		}

		public static int touchCount
		{
			get { return touchList.Count; }
		}

		public static Touch GetTouch(int index)
		{
			return touchList[index];
		}

		public static string inputString
		{
			get { return typed; }
		}

		// The device's tilt as the host set it.
		public static Vector3 acceleration
		{
			get { return tilt; }
		}

		// What the host sets (see EngineHost).
		internal static void Press(KeyCode key)
		{
			held.Add(key);
			pressed.Add(key);
		}

		internal static void Release(KeyCode key)
		{
			if (held.Remove(key))
			{
				released.Add(key);
			}
		}

		internal static void SetMouse(float x, float y)
		{
			mouse = new Vector3(x, y, 0f);
		}

		internal static void SetTyped(string text)
		{
			typed = text == null ? "" : text;
		}

		internal static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		internal static void AddTouch(Vector2 position, Vector2 moved, TouchPhase phase)
		{
			touchList.Add(new Touch(position, moved, phase));
		}

		internal static void SetAcceleration(Vector3 value)
		{
			tilt = value;
		}

		// The one-frame part: keys and buttons pressed or released, touches and typed text.
		internal static void EndFrame()
		{
			pressed.Clear();
			released.Clear();
			touchList.Clear();
			typed = "";
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			axes.Clear();
			mouse = Vector3.zero;
			tilt = Vector3.zero;
		}
	}
}
