// Stand-in for the Unity engine (not available here): UnityEngine.GUI, the immediate-mode GUI. Nothing is drawn:
// each OnGUI pass records what it shows (GuiRecord), and buttons, toggles, fields and sliders answer this frame's input.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class GUI
	{
		// A group or scroll view: where its contents start and what of them can be seen (GUI coordinates before the matrix).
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

		// Text fields: counted in drawing order; -1 = none clicked yet (the first drawn has focus), -2 = focus taken away.
		private static int focusedField = -1;
		private static int fieldCounter;
		private static List<string> fieldNames = new List<string>();
		private static List<string> lastFieldNames = new List<string>();
		private static string pendingFocusName;
		private static string nextControlName;

		static GUI()
		{
			ResetState();
		}

		public static Color color { get; set; }

		public static Color backgroundColor { get; set; }

		public static Color contentColor { get; set; }

		public static bool enabled { get; set; }

		public static int depth { get; set; }

		public static bool changed { get; set; }

		public static string tooltip { get; set; }

		public static Matrix4x4 matrix { get; set; }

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

		// Starts an OnGUI pass: clears the record, resets the GUI state and builds Event.current from Input.
		public static void BeginPass()
		{
			currentPass = new List<GuiRecord>();
			ResetState();
			fieldCounter = 0;
			fieldNames = new List<string>();
			nextControlName = null;
			Event.current = Event.FromInput();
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
			lastFieldNames = fieldNames;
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

		// ---- Labels, boxes, textures ----

		public static void Label(Rect position, string text)
		{
			DoLabel("label", position, new GUIContent(text));
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			DoLabel("label", position, new GUIContent(text));
		}

		public static void Label(Rect position, Texture image)
		{
			DoLabel("label", position, new GUIContent(image));
		}

		public static void Label(Rect position, Texture image, GUIStyle style)
		{
			DoLabel("label", position, new GUIContent(image));
		}

		public static void Label(Rect position, GUIContent content)
		{
			DoLabel("label", position, content);
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			DoLabel("label", position, content);
		}

		public static void Box(Rect position, string text)
		{
			DoLabel("box", position, new GUIContent(text));
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			DoLabel("box", position, new GUIContent(text));
		}

		public static void Box(Rect position, Texture image)
		{
			DoLabel("box", position, new GUIContent(image));
		}

		public static void Box(Rect position, Texture image, GUIStyle style)
		{
			DoLabel("box", position, new GUIContent(image));
		}

		public static void Box(Rect position, GUIContent content)
		{
			DoLabel("box", position, content);
		}

		public static void Box(Rect position, GUIContent content, GUIStyle style)
		{
			DoLabel("box", position, content);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			DoTexture(position, image);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			DoTexture(position, image);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
		{
			DoTexture(position, image);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			DoTexture(position, image);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			DoTexture(position, image);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend)
		{
			DoTexture(position, image);
		}

		// ---- Buttons and toggles ----

		public static bool Button(Rect position, string text)
		{
			return DoButton("button", position, new GUIContent(text));
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return DoButton("button", position, new GUIContent(text));
		}

		public static bool Button(Rect position, Texture image)
		{
			return DoButton("button", position, new GUIContent(image));
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return DoButton("button", position, new GUIContent(image));
		}

		public static bool Button(Rect position, GUIContent content)
		{
			return DoButton("button", position, content);
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			return DoButton("button", position, content);
		}

		public static bool RepeatButton(Rect position, string text)
		{
			return DoRepeatButton(position, new GUIContent(text));
		}

		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			return DoRepeatButton(position, new GUIContent(text));
		}

		public static bool RepeatButton(Rect position, Texture image)
		{
			return DoRepeatButton(position, new GUIContent(image));
		}

		public static bool RepeatButton(Rect position, Texture image, GUIStyle style)
		{
			return DoRepeatButton(position, new GUIContent(image));
		}

		public static bool RepeatButton(Rect position, GUIContent content)
		{
			return DoRepeatButton(position, content);
		}

		public static bool RepeatButton(Rect position, GUIContent content, GUIStyle style)
		{
			return DoRepeatButton(position, content);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			return DoToggle(position, value, new GUIContent(text));
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			return DoToggle(position, value, new GUIContent(text));
		}

		public static bool Toggle(Rect position, bool value, Texture image)
		{
			return DoToggle(position, value, new GUIContent(image));
		}

		public static bool Toggle(Rect position, bool value, Texture image, GUIStyle style)
		{
			return DoToggle(position, value, new GUIContent(image));
		}

		public static bool Toggle(Rect position, bool value, GUIContent content)
		{
			return DoToggle(position, value, content);
		}

		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style)
		{
			return DoToggle(position, value, content);
		}

		// ---- Text fields ----

		public static string TextField(Rect position, string text)
		{
			return DoTextField("textfield", position, text, -1, '\0', false);
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			return DoTextField("textfield", position, text, maxLength, '\0', false);
		}

		public static string TextField(Rect position, string text, GUIStyle style)
		{
			return DoTextField("textfield", position, text, -1, '\0', false);
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			return DoTextField("textfield", position, text, maxLength, '\0', false);
		}

		public static string TextArea(Rect position, string text)
		{
			return DoTextField("textarea", position, text, -1, '\0', true);
		}

		public static string TextArea(Rect position, string text, int maxLength)
		{
			return DoTextField("textarea", position, text, maxLength, '\0', true);
		}

		public static string TextArea(Rect position, string text, GUIStyle style)
		{
			return DoTextField("textarea", position, text, -1, '\0', true);
		}

		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style)
		{
			return DoTextField("textarea", position, text, maxLength, '\0', true);
		}

		public static string PasswordField(Rect position, string password, char maskChar)
		{
			return DoTextField("passwordfield", position, password, -1, maskChar, false);
		}

		public static string PasswordField(Rect position, string password, char maskChar, int maxLength)
		{
			return DoTextField("passwordfield", position, password, maxLength, maskChar, false);
		}

		public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style)
		{
			return DoTextField("passwordfield", position, password, -1, maskChar, false);
		}

		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style)
		{
			return DoTextField("passwordfield", position, password, maxLength, maskChar, false);
		}

		// ---- Sliders and scrollbars ----

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			return DoSlider(position, value, 0f, leftValue, rightValue, true, "slider");
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			return DoSlider(position, value, 0f, leftValue, rightValue, true, "slider");
		}

		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
		{
			return DoSlider(position, value, 0f, topValue, bottomValue, false, "slider");
		}

		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb)
		{
			return DoSlider(position, value, 0f, topValue, bottomValue, false, "slider");
		}

		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue)
		{
			return DoSlider(position, value, size, leftValue, rightValue, true, "scrollbar");
		}

		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue, GUIStyle style)
		{
			return DoSlider(position, value, size, leftValue, rightValue, true, "scrollbar");
		}

		public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue)
		{
			return DoSlider(position, value, size, topValue, bottomValue, false, "scrollbar");
		}

		public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue, GUIStyle style)
		{
			return DoSlider(position, value, size, topValue, bottomValue, false, "scrollbar");
		}

		// ---- Groups and scroll views ----

		public static void BeginGroup(Rect position)
		{
			DoBeginGroup(position, null);
		}

		public static void BeginGroup(Rect position, string text)
		{
			DoBeginGroup(position, new GUIContent(text));
		}

		public static void BeginGroup(Rect position, Texture image)
		{
			DoBeginGroup(position, new GUIContent(image));
		}

		public static void BeginGroup(Rect position, GUIContent content)
		{
			DoBeginGroup(position, content);
		}

		public static void BeginGroup(Rect position, GUIStyle style)
		{
			DoBeginGroup(position, null);
		}

		public static void BeginGroup(Rect position, string text, GUIStyle style)
		{
			DoBeginGroup(position, new GUIContent(text));
		}

		public static void BeginGroup(Rect position, Texture image, GUIStyle style)
		{
			DoBeginGroup(position, new GUIContent(image));
		}

		public static void BeginGroup(Rect position, GUIContent content, GUIStyle style)
		{
			DoBeginGroup(position, content);
		}

		public static void EndGroup()
		{
			PopFrame("EndGroup");
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return DoBeginScrollView(position, scrollPosition, viewRect);
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			return DoBeginScrollView(position, scrollPosition, viewRect);
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			return DoBeginScrollView(position, scrollPosition, viewRect);
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			return DoBeginScrollView(position, scrollPosition, viewRect);
		}

		public static void EndScrollView()
		{
			PopFrame("EndScrollView");
		}

		public static void EndScrollView(bool handleScrollWheel)
		{
			PopFrame("EndScrollView");
		}

		// ---- Keyboard focus ----

		public static void SetNextControlName(string name)
		{
			nextControlName = name;
		}

		// The name of the focused text field, "" if none.
		public static string GetNameOfFocusedControl()
		{
			int index = FocusedIndex();
			if (index >= 0 && index < lastFieldNames.Count && lastFieldNames[index] != null)
			{
				return lastFieldNames[index];
			}
			return "";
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

		// ---- For GUIUtility ----

		internal static Vector2 GroupOffset
		{
			get
			{
				if (frames.Count == 0)
				{
					return Vector2.zero;
				}
				return frames[frames.Count - 1].Offset;
			}
		}

		// ---- The work ----

		private static void ResetState()
		{
			color = Color.white;
			backgroundColor = Color.white;
			contentColor = Color.white;
			enabled = true;
			depth = 0;
			changed = false;
			tooltip = "";
			matrix = Matrix4x4.identity;
			currentSkin = null;
			frames = new List<Frame>();
		}

		private static void DoLabel(string kind, Rect position, GUIContent content)
		{
			TakeControlName();
			Rect absolute = ToAbsolute(position);
			Record(kind, absolute, content);
			CheckTooltip(absolute, content);
		}

		private static void DoTexture(Rect position, Texture image)
		{
			// Unity refuses a null texture and draws nothing.
			if (image == null)
			{
				return;
			}
			Record("texture", ToAbsolute(position), null, image.name);
		}

		private static bool DoButton(string kind, Rect position, GUIContent content)
		{
			TakeControlName();
			Rect absolute = ToAbsolute(position);
			Record(kind, absolute, content);
			CheckTooltip(absolute, content);
			if (TakeClick(absolute))
			{
				changed = true;
				return true;
			}
			return false;
		}

		private static bool DoRepeatButton(Rect position, GUIContent content)
		{
			TakeControlName();
			Rect absolute = ToAbsolute(position);
			Record("repeatbutton", absolute, content);
			CheckTooltip(absolute, content);
			if (TakeClick(absolute))
			{
				changed = true;
				return true;
			}
			// Held: true for as long as the left button stays down inside the rect.
			return enabled && Input.GetMouseButton(0) && MouseInside(absolute);
		}

		private static bool DoToggle(Rect position, bool value, GUIContent content)
		{
			TakeControlName();
			Rect absolute = ToAbsolute(position);
			Record("toggle", absolute, content);
			CheckTooltip(absolute, content);
			if (TakeClick(absolute))
			{
				changed = true;
				return !value;
			}
			return value;
		}

		private static string DoTextField(string kind, Rect position, string text, int maxLength, char maskChar, bool multiline)
		{
			if (text == null)
			{
				text = "";
			}
			int index = fieldCounter;
			fieldCounter++;
			string name = TakeControlName();
			fieldNames.Add(name);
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
				result = ApplyTyping(text, multiline);
				if (maxLength >= 0 && result.Length > maxLength)
				{
					result = result.Substring(0, maxLength);
				}
				if (result != text)
				{
					changed = true;
				}
			}
			string shown = maskChar != '\0' ? new string(maskChar, result.Length) : result;
			Record(kind, absolute, shown, null);
			return result;
		}

		private static string ApplyTyping(string text, bool multiline)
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
				else if (c == '\n' || c == '\r')
				{
					if (multiline && c == '\n')
					{
						builder.Append('\n');
					}
				}
				else
				{
					builder.Append(c);
				}
			}
			return builder.ToString();
		}

		private static float DoSlider(Rect position, float value, float size, float start, float end, bool horizontal, string kind)
		{
			TakeControlName();
			Rect absolute = ToAbsolute(position);
			float result = value;
			if (TakeClick(absolute))
			{
				Vector2 point = LocalMouse();
				float t = horizontal ? (point.x - absolute.x) / absolute.width : (point.y - absolute.y) / absolute.height;
				// A scrollbar's value is the start of its thumb, which is centred on the click.
				result = start + (end - start) * Mathf.Clamp01(t) - size / 2f;
				float low = Math.Min(start, end);
				float high = Math.Max(start, end);
				if (size > 0f)
				{
					high -= size;
					if (high < low)
					{
						high = low;
					}
				}
				result = Mathf.Clamp(result, low, high);
				if (result != value)
				{
					changed = true;
				}
			}
			Record(kind, absolute, result.ToString("0.##", CultureInfo.InvariantCulture), null);
			return result;
		}

		private static void DoBeginGroup(Rect position, GUIContent content)
		{
			TakeControlName();
			Rect absolute = ToAbsolute(position);
			if (content != null && (!string.IsNullOrEmpty(content.text) || content.image != null))
			{
				Record("box", absolute, content);
			}
			PushFrame(new Vector2(absolute.x, absolute.y), absolute);
		}

		private static Vector2 DoBeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			TakeControlName();
			Rect absolute = ToAbsolute(position);
			Vector2 scroll = new Vector2(
				Mathf.Clamp(scrollPosition.x, 0f, Math.Max(0f, viewRect.width - position.width)),
				Mathf.Clamp(scrollPosition.y, 0f, Math.Max(0f, viewRect.height - position.height)));
			PushFrame(new Vector2(absolute.x - scroll.x - viewRect.x, absolute.y - scroll.y - viewRect.y), absolute);
			return scroll;
		}

		private static void PushFrame(Vector2 offset, Rect absoluteRect)
		{
			Frame frame = new Frame();
			frame.Offset = offset;
			frame.Clip = absoluteRect;
			if (frames.Count > 0)
			{
				frame.Clip = Intersect(frame.Clip, frames[frames.Count - 1].Clip);
			}
			frames.Add(frame);
		}

		private static void PopFrame(string caller)
		{
			if (frames.Count == 0)
			{
				Debug.LogError("GUI Error: " + caller + " called without a matching Begin");
				return;
			}
			frames.RemoveAt(frames.Count - 1);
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

		// A rect of the current group, in GUI coordinates of the screen before the matrix.
		private static Rect ToAbsolute(Rect position)
		{
			Vector2 offset = GroupOffset;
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

		// The on-screen box of a rect: its corners through GUI.matrix.
		private static Rect ToScreen(Rect absolute)
		{
			Matrix4x4 m = matrix;
			Vector3 a = m.MultiplyPoint3x4(new Vector3(absolute.xMin, absolute.yMin, 0f));
			Vector3 b = m.MultiplyPoint3x4(new Vector3(absolute.xMax, absolute.yMin, 0f));
			Vector3 c = m.MultiplyPoint3x4(new Vector3(absolute.xMin, absolute.yMax, 0f));
			Vector3 d = m.MultiplyPoint3x4(new Vector3(absolute.xMax, absolute.yMax, 0f));
			float xMin = Math.Min(Math.Min(a.x, b.x), Math.Min(c.x, d.x));
			float yMin = Math.Min(Math.Min(a.y, b.y), Math.Min(c.y, d.y));
			float xMax = Math.Max(Math.Max(a.x, b.x), Math.Max(c.x, d.x));
			float yMax = Math.Max(Math.Max(a.y, b.y), Math.Max(c.y, d.y));
			return Rect.MinMaxRect(xMin, yMin, xMax, yMax);
		}

		// The mouse in GUI coordinates before the matrix (those of ToAbsolute).
		private static Vector2 LocalMouse()
		{
			Vector2 screen = Event.current.mousePosition;
			Matrix4x4 m = matrix;
			if (m.isIdentity)
			{
				return screen;
			}
			Vector3 local = m.inverse.MultiplyPoint3x4(new Vector3(screen.x, screen.y, 0f));
			return new Vector2(local.x, local.y);
		}

		private static bool MouseInside(Rect absolute)
		{
			Vector2 point = LocalMouse();
			if (!absolute.Contains(point))
			{
				return false;
			}
			return frames.Count == 0 || frames[frames.Count - 1].Clip.Contains(point);
		}

		// True, and the click used up, when this frame's left click falls in the rect of an enabled control.
		private static bool TakeClick(Rect absolute)
		{
			Event e = Event.current;
			if (!enabled || e.type != EventType.MouseDown || e.button != 0)
			{
				return false;
			}
			if (!MouseInside(absolute))
			{
				return false;
			}
			e.Use();
			return true;
		}

		private static void CheckTooltip(Rect absolute, GUIContent content)
		{
			if (content != null && !string.IsNullOrEmpty(content.tooltip) && MouseInside(absolute))
			{
				tooltip = content.tooltip;
			}
		}

		private static void Record(string kind, Rect absolute, GUIContent content)
		{
			string text = content == null ? null : content.text;
			string textureName = content == null || content.image == null ? null : content.image.name;
			Record(kind, absolute, text, textureName);
		}

		private static void Record(string kind, Rect absolute, string text, string textureName)
		{
			if (!IsVisible(absolute))
			{
				return;
			}
			currentPass.Add(new GuiRecord(kind, ToScreen(absolute), text, textureName, enabled));
		}
	}
}
