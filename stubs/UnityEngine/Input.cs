// Stand-in for the Unity engine (not available here): UnityEngine.Input, keys, mouse, touches and typed text as set by the host for each frame.
using System;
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
		private static Vector3 accelerationValue;
		private static bool multiTouch = true;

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

		public static bool GetKey(string name)
		{
			return held.Contains(KeyFromName(name));
		}

		public static bool GetKeyDown(string name)
		{
			return pressed.Contains(KeyFromName(name));
		}

		public static bool GetKeyUp(string name)
		{
			return released.Contains(KeyFromName(name));
		}

		// Unity's key names: "a", "1", "up", "space", "left shift", "[1]" (keypad), "f1", "mouse 0"...
		private static KeyCode KeyFromName(string name)
		{
			string key = name.Trim().ToLowerInvariant();
			if (key.Length == 1 && key[0] >= 'a' && key[0] <= 'z')
			{
				return (KeyCode)key[0];
			}
			if (key.Length == 1 && key[0] >= '0' && key[0] <= '9')
			{
				return KeyCode.Alpha0 + (key[0] - '0');
			}
			if (key.Length == 3 && key[0] == '[' && key[2] == ']' && key[1] >= '0' && key[1] <= '9')
			{
				return KeyCode.Keypad0 + (key[1] - '0');
			}
			switch (key)
			{
				case "up":
					return KeyCode.UpArrow;
				case "down":
					return KeyCode.DownArrow;
				case "left":
					return KeyCode.LeftArrow;
				case "right":
					return KeyCode.RightArrow;
				case "enter":
					return KeyCode.KeypadEnter;
				case "left shift":
					return KeyCode.LeftShift;
				case "right shift":
					return KeyCode.RightShift;
				case "left ctrl":
					return KeyCode.LeftControl;
				case "right ctrl":
					return KeyCode.RightControl;
				case "left alt":
					return KeyCode.LeftAlt;
				case "right alt":
					return KeyCode.RightAlt;
			}
			if (key.StartsWith("mouse "))
			{
				return KeyCode.Mouse0 + int.Parse(key.Substring(6));
			}
			KeyCode parsed;
			if (Enum.TryParse<KeyCode>(key.Replace(" ", ""), true, out parsed))
			{
				return parsed;
			}
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		// The default input manager's buttons.
		private static KeyCode[] ButtonKeys(string buttonName)
		{
			switch (buttonName)
			{
				case "Fire1":
					return new KeyCode[] { KeyCode.LeftControl, KeyCode.Mouse0 };
				case "Fire2":
					return new KeyCode[] { KeyCode.LeftAlt, KeyCode.Mouse1 };
				case "Fire3":
					return new KeyCode[] { KeyCode.LeftShift, KeyCode.Mouse2 };
				case "Jump":
					return new KeyCode[] { KeyCode.Space };
				case "Submit":
					return new KeyCode[] { KeyCode.Return, KeyCode.KeypadEnter };
				case "Cancel":
					return new KeyCode[] { KeyCode.Escape };
			}
			return new KeyCode[0];
		}

		private static bool AnyIn(HashSet<KeyCode> keys, KeyCode[] wanted)
		{
			foreach (KeyCode key in wanted)
			{
				if (keys.Contains(key))
				{
					return true;
				}
			}
			return false;
		}

		public static bool GetButton(string buttonName)
		{
			return AnyIn(held, ButtonKeys(buttonName));
		}

		public static bool GetButtonDown(string buttonName)
		{
			return AnyIn(pressed, ButtonKeys(buttonName));
		}

		public static bool GetButtonUp(string buttonName)
		{
			return AnyIn(released, ButtonKeys(buttonName));
		}

		// Horizontal/Vertical from the arrows and WASD held; any other axis is what the host set (else 0).
		public static float GetAxis(string axisName)
		{
			return GetAxisRaw(axisName);
		}

		public static float GetAxisRaw(string axisName)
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

		public static bool GetMouseButtonUp(int button)
		{
			return released.Contains(KeyCode.Mouse0 + button);
		}

		public static int touchCount
		{
			get { return touchList.Count; }
		}

		public static Touch[] touches
		{
			get { return touchList.ToArray(); }
		}

		public static Touch GetTouch(int index)
		{
			return touchList[index];
		}

		public static bool multiTouchEnabled
		{
			get { return multiTouch; }
			set { multiTouch = value; }
		}

		public static string inputString
		{
			get { return typed; }
		}

		public static Vector3 acceleration
		{
			get { return accelerationValue; }
		}

		public static bool anyKey
		{
			get { return held.Count > 0; }
		}

		public static bool anyKeyDown
		{
			get { return pressed.Count > 0; }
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

		internal static void AddTouch(Vector2 position, TouchPhase phase)
		{
			touchList.Add(new Touch(touchList.Count, position, Vector2.zero, phase));
		}

		internal static void SetAcceleration(Vector3 value)
		{
			accelerationValue = value;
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
			accelerationValue = Vector3.zero;
			multiTouch = true;
		}
	}
}
