// Stand-in for the Unity engine (not available here): UnityEngine.GUI, the immediate-mode GUI. Nothing is drawn:
// each OnGUI pass records what it shows (GuiRecord), and buttons, text fields and sliders answer this frame's input.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class GUI
	{
		// A scroll view: where its contents start and what of them can be seen (screen GUI coordinates).
		private class Frame
		{
			public Vector2 Offset;
			public Rect Clip;
		}

		private static GUISkin defaultSkin;
		private static GUISkin currentSkin;
		private static List<GuiRecord> currentPass = new List<GuiRecord>();
		private static List<GuiRecord> lastPass = new List<GuiRecord>();
		private static List<Frame> frames = new List<Frame>();

		// This pass's mouse in GUI coordinates (top-left origin, y down), and whether its left click is still to be taken.
		private static Vector2 mousePosition;
		private static bool clickUnused;

		// Text fields: counted in drawing order; -1 = none clicked yet (the first drawn has focus), -2 = focus taken away.
		private static int focusedField = -1;
		private static int fieldCounter;
		private static string pendingFocusName;
		private static string nextControlName;

		static GUI()
		{
			ResetState();
		}

		public static Color color { get; set; }

		public static bool enabled { get; set; }

		public static GUISkin skin
		{
			get
			{
				if (currentSkin != null)
				{
					return currentSkin;
				}
				if (defaultSkin == null)
				{
					defaultSkin = new GUISkin();
					defaultSkin.name = "GameSkin";
				}
				return defaultSkin;
			}
			set { currentSkin = value; }
		}

		// ---- The record of a pass, for the host ----

		// Starts an OnGUI pass: clears the record, resets the GUI state and takes this frame's mouse from Input.
		public static void BeginPass()
		{
			currentPass = new List<GuiRecord>();
			ResetState();
			fieldCounter = 0;
			nextControlName = null;
			Vector3 mouse = Input.mousePosition;
			mousePosition = new Vector2(mouse.x, Screen.height - mouse.y);
			clickUnused = Input.GetMouseButtonDown(0);
		}

		// Ends the pass; the GUITexts and GUITextures on screen come first in its record (Unity draws them under OnGUI).
		public static void EndPass()
		{
			List<GuiRecord> shown = new List<GuiRecord>();
			GUIElement[] elements = Object.FindObjectsOfType<GUIElement>();
			for (int i = 0; i < elements.Length; i++)
			{
				GuiRecord record = elements[i].enabled ? elements[i].ToRecord() : null;
				if (record != null)
				{
					shown.Add(record);
				}
			}
			shown.AddRange(currentPass);
			lastPass = shown;
			if (focusedField >= fieldCounter)
			{
				focusedField = -1;
			}
		}

		// What the last completed pass showed, one line per element: kind [x,y,w,h] text-or-texture.
		public static List<string> LastPassLines()
		{
			List<string> lines = new List<string>();
			for (int i = 0; i < lastPass.Count; i++)
			{
				lines.Add(lastPass[i].ToString());
			}
			return lines;
		}

		public static List<GuiRecord> LastPass
		{
			get { return lastPass; }
		}

		// ---- Labels and textures ----

		public static void Label(Rect position, string text, GUIStyle style)
		{
			TakeControlName();
			Record("label", ToAbsolute(position), text, null);
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			TakeControlName();
			Record("label", ToAbsolute(position), content == null ? null : content.text, null);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			// Unity refuses a null texture and draws nothing.
			if (image == null)
			{
				return;
			}
			Record("texture", ToAbsolute(position), null, image.name);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			DrawTexture(position, image);
		}

		// ---- Buttons ----

		public static bool Button(Rect position, string text)
		{
			TakeControlName();
			Rect absolute = ToAbsolute(position);
			Record("button", absolute, text, null);
			return TakeClick(absolute);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Button(position, text);
		}

		// ---- Text fields ----

		public static string TextField(Rect position, string text)
		{
			if (text == null)
			{
				text = "";
			}
			int index = fieldCounter;
			fieldCounter++;
			string name = TakeControlName();
			if (pendingFocusName != null && name == pendingFocusName)
			{
				focusedField = index;
				pendingFocusName = null;
			}
			Rect absolute = ToAbsolute(position);
			if (TakeClick(absolute))
			{
				focusedField = index;
			}
			string result = text;
			if (enabled && FocusedIndex() == index)
			{
				result = ApplyTyping(text);
			}
			Record("textfield", absolute, result, null);
			return result;
		}

		private static string ApplyTyping(string text)
		{
			string typed = Input.inputString;
			if (string.IsNullOrEmpty(typed))
			{
				return text;
			}
			System.Text.StringBuilder builder = new System.Text.StringBuilder(text);
			for (int i = 0; i < typed.Length; i++)
			{
				char c = typed[i];
				if (c == '\b')
				{
					if (builder.Length > 0)
					{
						builder.Remove(builder.Length - 1, 1);
					}
				}
				else if (c != '\n' && c != '\r')
				{
					builder.Append(c);
				}
			}
			return builder.ToString();
		}

		// ---- Sliders ----

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			TakeControlName();
			Rect absolute = ToAbsolute(position);
			float result = value;
			if (TakeClick(absolute))
			{
				float t = (mousePosition.x - absolute.x) / absolute.width;
				result = Mathf.Clamp(leftValue + (rightValue - leftValue) * Mathf.Clamp01(t), Math.Min(leftValue, rightValue), Math.Max(leftValue, rightValue));
			}
			Record("slider", absolute, result.ToString("0.##", CultureInfo.InvariantCulture), null);
			return result;
		}

		// ---- Scroll views ----

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			TakeControlName();
			Rect absolute = ToAbsolute(position);
			Vector2 scroll = new Vector2(
				Mathf.Clamp(scrollPosition.x, 0f, Math.Max(0f, viewRect.width - position.width)),
				Mathf.Clamp(scrollPosition.y, 0f, Math.Max(0f, viewRect.height - position.height)));
			Frame frame = new Frame();
			frame.Offset = new Vector2(absolute.x - scroll.x - viewRect.x, absolute.y - scroll.y - viewRect.y);
			frame.Clip = absolute;
			if (frames.Count > 0)
			{
				frame.Clip = Intersect(frame.Clip, frames[frames.Count - 1].Clip);
			}
			frames.Add(frame);
			return scroll;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			return BeginScrollView(position, scrollPosition, viewRect);
		}

		public static void EndScrollView()
		{
			if (frames.Count == 0)
			{
				Debug.LogError("GUI Error: EndScrollView called without a matching Begin");
				return;
			}
			frames.RemoveAt(frames.Count - 1);
		}

		// ---- Keyboard focus ----

		public static void SetNextControlName(string name)
		{
			nextControlName = name;
		}

		// Focuses the text field with that name when it is next drawn; "" takes the focus away from every field.
		public static void FocusControl(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				focusedField = -2;
				pendingFocusName = null;
				return;
			}
			pendingFocusName = name;
		}

		// ---- The work ----

		private static void ResetState()
		{
			color = Color.white;
			enabled = true;
			currentSkin = null;
			frames = new List<Frame>();
		}

		private static Rect Intersect(Rect a, Rect b)
		{
			float xMin = Math.Max(a.xMin, b.xMin);
			float yMin = Math.Max(a.yMin, b.yMin);
			float xMax = Math.Max(xMin, Math.Min(a.xMax, b.xMax));
			float yMax = Math.Max(yMin, Math.Min(a.yMax, b.yMax));
			return Rect.MinMaxRect(xMin, yMin, xMax, yMax);
		}

		private static string TakeControlName()
		{
			string name = nextControlName;
			nextControlName = null;
			return name;
		}

		private static int FocusedIndex()
		{
			if (focusedField == -1)
			{
				return 0;
			}
			return focusedField;
		}

		// A rect of the current scroll view, in GUI coordinates of the screen.
		private static Rect ToAbsolute(Rect position)
		{
			if (frames.Count == 0)
			{
				return position;
			}
			Vector2 offset = frames[frames.Count - 1].Offset;
			return new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
		}

		private static bool IsVisible(Rect absolute)
		{
			if (frames.Count == 0)
			{
				return true;
			}
			Rect clip = frames[frames.Count - 1].Clip;
			return absolute.xMax >= clip.xMin && absolute.xMin <= clip.xMax && absolute.yMax >= clip.yMin && absolute.yMin <= clip.yMax;
		}

		// True, and the click used up, when this frame's left click falls in the rect of an enabled control.
		private static bool TakeClick(Rect absolute)
		{
			if (!enabled || !clickUnused || !absolute.Contains(mousePosition))
			{
				return false;
			}
			if (frames.Count > 0 && !frames[frames.Count - 1].Clip.Contains(mousePosition))
			{
				return false;
			}
			clickUnused = false;
			return true;
		}

		private static void Record(string kind, Rect absolute, string text, string textureName)
		{
			if (!IsVisible(absolute))
			{
				return;
			}
			currentPass.Add(new GuiRecord(kind, absolute, text, textureName));
		}
	}
}
