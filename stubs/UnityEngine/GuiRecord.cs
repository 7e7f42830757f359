// Stand-in for the Unity engine (not available here): one element an OnGUI pass showed, as GUI records it for the host and tests.
using System.Globalization;

namespace UnityEngine
{
	public class GuiRecord
	{
		public GuiRecord(string kind, Rect rect, string text, string textureName)
		{
			Kind = kind;
			Rect = rect;
			Text = text;
			TextureName = textureName;
		}

		// label, button, texture, textfield, slider, and guitexture, guitext for the GUITextures and GUITexts on screen.
		public string Kind { get; private set; }

		// On screen (GUI coordinates, y down), after scroll view offsets.
		public Rect Rect { get; private set; }

		// The text shown (null for a texture).
		public string Text { get; private set; }

		// The texture's name (for a texture, or a content's image), else null.
		public string TextureName { get; private set; }

		// One line: kind [x,y,w,h] text-or-texture-name.
		public override string ToString()
		{
			string line = Kind + " [" + Round(Rect.x) + "," + Round(Rect.y) + "," + Round(Rect.width) + "," + Round(Rect.height) + "]";
			string shown = !string.IsNullOrEmpty(Text) ? Text : TextureName;
			if (!string.IsNullOrEmpty(shown))
			{
				line += " " + shown.Replace("\r", "").Replace("\n", "\\n");
			}
			return line;
		}

		private static string Round(float value)
		{
			return ((int)System.Math.Round(value, System.MidpointRounding.AwayFromZero)).ToString(CultureInfo.InvariantCulture);
		}
	}
}
