// Stand-in for the Unity engine (not available here): UnityEngine.Event, the input event of the current OnGUI pass (built from Input by GUI.BeginPass).
using System;

namespace UnityEngine
{
	public class Event
	{
		private static Event currentEvent = new Event();

		public Event()
		{
			type = EventType.Repaint;
			character = '\0';
		}

		public Event(Event other)
		{
			type = other.type;
			mousePosition = other.mousePosition;
			delta = other.delta;
			button = other.button;
			clickCount = other.clickCount;
			keyCode = other.keyCode;
			character = other.character;
		}

		public static Event current
		{
			get { return currentEvent; }
			set { currentEvent = value == null ? new Event() : value; }
		}

		public EventType type { get; set; }

		// In GUI coordinates: from the top left of the screen, y down.
		public Vector2 mousePosition { get; set; }

		public Vector2 delta { get; set; }

		public int button { get; set; }

		public int clickCount { get; set; }

		public KeyCode keyCode { get; set; }

		public char character { get; set; }

		public bool isKey
		{
			get { return type == EventType.KeyDown || type == EventType.KeyUp; }
		}

		public bool isMouse
		{
			get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; }
		}

		public void Use()
		{
			type = EventType.Used;
		}

		public override string ToString()
		{
			return "Event:" + type;
		}

		// The event of this frame, from the host's input: a click first, then a key, else a repaint.
		internal static Event FromInput()
		{
			Event e = new Event();
			Vector3 mouse = Input.mousePosition;
			e.mousePosition = new Vector2(mouse.x, Screen.height - mouse.y);
			for (int b = 0; b < 3; b++)
			{
				if (Input.GetMouseButtonDown(b))
				{
					e.type = EventType.MouseDown;
					e.button = b;
					e.clickCount = 1;
					return e;
				}
			}
			for (int b = 0; b < 3; b++)
			{
				if (Input.GetMouseButtonUp(b))
				{
					e.type = EventType.MouseUp;
					e.button = b;
					return e;
				}
			}
			string typed = Input.inputString;
			foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
			{
				if (key != KeyCode.None && Input.GetKeyDown(key))
				{
					e.type = EventType.KeyDown;
					e.keyCode = key;
					if (!string.IsNullOrEmpty(typed))
					{
						e.character = typed[0];
					}
					return e;
				}
			}
			if (!string.IsNullOrEmpty(typed))
			{
				e.type = EventType.KeyDown;
				e.character = typed[0];
			}
			return e;
		}
	}
}
