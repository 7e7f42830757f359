// Stand-in for the Unity engine (not available here): UnityEngine.GUIStyle, how a GUI control looks; sizes come from the text length and font size.
using System;

namespace UnityEngine
{
	public class GUIStyle
	{
		// Used when the style gives no size (fontSize 0).
		public const int DefaultFontSize = 14;

		private const float CharWidthFactor = 0.6f;
		private const float LineHeightFactor = 1.3f;

		public GUIStyle()
		{
			name = "";
			normal = new GUIStyleState();
			hover = new GUIStyleState();
			active = new GUIStyleState();
			focused = new GUIStyleState();
			onNormal = new GUIStyleState();
			onHover = new GUIStyleState();
			onActive = new GUIStyleState();
			onFocused = new GUIStyleState();
			padding = new RectOffset();
			margin = new RectOffset();
			border = new RectOffset();
			overflow = new RectOffset();
			alignment = TextAnchor.UpperLeft;
			clipping = TextClipping.Overflow;
			imagePosition = ImagePosition.ImageLeft;
			stretchWidth = true;
			richText = true;
		}

		public GUIStyle(GUIStyle other)
		{
			if (other == null)
			{
				other = new GUIStyle();
			}
			name = other.name;
			normal = other.normal.Copy();
			hover = other.hover.Copy();
			active = other.active.Copy();
			focused = other.focused.Copy();
			onNormal = other.onNormal.Copy();
			onHover = other.onHover.Copy();
			onActive = other.onActive.Copy();
			onFocused = other.onFocused.Copy();
			padding = other.padding.Copy();
			margin = other.margin.Copy();
			border = other.border.Copy();
			overflow = other.overflow.Copy();
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			clipping = other.clipping;
			imagePosition = other.imagePosition;
			contentOffset = other.contentOffset;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
			stretchWidth = other.stretchWidth;
			stretchHeight = other.stretchHeight;
			richText = other.richText;
		}

		public static GUIStyle none
		{
			get { return new GUIStyle(); }
		}

		// As Unity: a style name stands for the current skin's style of that name.
		public static implicit operator GUIStyle(string str)
		{
			return GUI.skin.GetStyle(str);
		}

		public string name { get; set; }

		public GUIStyleState normal { get; set; }

		public GUIStyleState hover { get; set; }

		public GUIStyleState active { get; set; }

		public GUIStyleState focused { get; set; }

		public GUIStyleState onNormal { get; set; }

		public GUIStyleState onHover { get; set; }

		public GUIStyleState onActive { get; set; }

		public GUIStyleState onFocused { get; set; }

		public RectOffset padding { get; set; }

		public RectOffset margin { get; set; }

		public RectOffset border { get; set; }

		public RectOffset overflow { get; set; }

		public Font font { get; set; }

		public int fontSize { get; set; }

		public FontStyle fontStyle { get; set; }

		public TextAnchor alignment { get; set; }

		public bool wordWrap { get; set; }

		public TextClipping clipping { get; set; }

		public ImagePosition imagePosition { get; set; }

		public Vector2 contentOffset { get; set; }

		public float fixedWidth { get; set; }

		public float fixedHeight { get; set; }

		public bool stretchWidth { get; set; }

		public bool stretchHeight { get; set; }

		public bool richText { get; set; }

		public float lineHeight
		{
			get { return EffectiveFontSize() * LineHeightFactor; }
		}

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
				height = lines.Length * lineHeight;
			}
			Texture image = content == null ? null : content.image;
			if (image != null && imagePosition != ImagePosition.TextOnly)
			{
				if (imagePosition == ImagePosition.ImageAbove)
				{
					width = Math.Max(width, image.width);
					height += image.height;
				}
				else
				{
					width += image.width;
					height = Math.Max(height, image.height);
				}
			}
			width += padding.horizontal;
			height += padding.vertical;
			if (fixedWidth > 0f)
			{
				width = fixedWidth;
			}
			if (fixedHeight > 0f)
			{
				height = fixedHeight;
			}
			return new Vector2(width, height);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			if (fixedHeight > 0f)
			{
				return fixedHeight;
			}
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
			float height = lineCount * lineHeight;
			Texture image = content == null ? null : content.image;
			if (image != null && imagePosition != ImagePosition.TextOnly)
			{
				if (imagePosition == ImagePosition.ImageAbove)
				{
					height += image.height;
				}
				else
				{
					height = Math.Max(height, image.height);
				}
			}
			return height + padding.vertical;
		}

		public void CalcMinMaxWidth(GUIContent content, out float minWidth, out float maxWidth)
		{
			maxWidth = CalcSize(content).x;
			minWidth = maxWidth;
			if (wordWrap)
			{
				// The longest word is the narrowest the text can be wrapped to.
				string[] words = TextOf(content).Split(new char[] { ' ', '\n' });
				int longest = 0;
				for (int i = 0; i < words.Length; i++)
				{
					longest = Math.Max(longest, words[i].Length);
				}
				minWidth = longest * EffectiveFontSize() * CharWidthFactor + padding.horizontal;
			}
		}

		public override string ToString()
		{
			return "GUIStyle '" + name + "'";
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
