// Stand-in for the Unity engine (not available here): UnityEngine.GUIStyle, how a GUI control looks; sizes come from the text length, font size and padding.
using System;

namespace UnityEngine
{
	public class GUIStyle
	{
		// Used when the style gives no size (fontSize 0).
		private const int DefaultFontSize = 14;
		private const float CharWidthFactor = 0.6f;
		private const float LineHeightFactor = 1.3f;

		private static readonly GUIStyle noneStyle = new GUIStyle();

		public GUIStyle()
		{
			name = "";
			normal = new GUIStyleState();
			padding = new RectOffset();
			alignment = TextAnchor.UpperLeft;
		}

		public GUIStyle(GUIStyle other)
		{
			if (other == null)
			{
				other = noneStyle;
			}
			name = other.name;
			normal = other.normal.Copy();
			padding = other.padding;
			font = other.font;
			fontSize = other.fontSize;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
		}

		// One shared blank style (the game only passes it to GUI calls, which do not read it).
		public static GUIStyle none
		{
			get { return noneStyle; }
		}

		// As Unity: a style name stands for the current skin's style of that name.
		public static implicit operator GUIStyle(string str)
		{
			return GUI.skin.GetStyle(str);
		}

		public string name { get; set; }

		public GUIStyleState normal { get; set; }

		public RectOffset padding { get; set; }

		public Font font { get; set; }

		public int fontSize { get; set; }

		public TextAnchor alignment { get; set; }

		public bool wordWrap { get; set; }

		public Vector2 CalcSize(GUIContent content)
		{
			string text = TextOf(content);
			float width = 0f;
			float height = 0f;
			if (text.Length > 0)
			{
				string[] lines = text.Split('\n');
				int longest = 0;
				for (int i = 0; i < lines.Length; i++)
				{
					longest = Math.Max(longest, lines[i].Length);
				}
				width = longest * EffectiveFontSize() * CharWidthFactor;
				height = lines.Length * LineHeight();
			}
			return new Vector2(width + padding.horizontal, height + padding.vertical);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			string text = TextOf(content);
			int lineCount = 0;
			if (text.Length > 0)
			{
				string[] lines = text.Split('\n');
				float charWidth = EffectiveFontSize() * CharWidthFactor;
				float room = width - padding.horizontal;
				for (int i = 0; i < lines.Length; i++)
				{
					int wrapped = 1;
					if (wordWrap && room > 0f)
					{
						wrapped = Math.Max(1, (int)Math.Ceiling(lines[i].Length * charWidth / room));
					}
					lineCount += wrapped;
				}
			}
			return lineCount * LineHeight() + padding.vertical;
		}

		public override string ToString()
		{
			return "GUIStyle '" + name + "'";
		}

		private float LineHeight()
		{
			return EffectiveFontSize() * LineHeightFactor;
		}

		private int EffectiveFontSize()
		{
			if (fontSize > 0)
			{
				return fontSize;
			}
			return DefaultFontSize;
		}

		private static string TextOf(GUIContent content)
		{
			if (content == null || content.text == null)
			{
				return "";
			}
			return content.text;
		}
	}
}
