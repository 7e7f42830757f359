using UnityEngine;

namespace Irrelevant.Assets.Scripts.GUI.Elements
{
	/// <summary>
	/// How GuiManager.InitGuiElement makes a HUD element. Align is the screen point the element hangs
	/// from, in screen fractions with y up ((0, 1) is the top-left corner, (1, 0) the bottom-right);
	/// Position moves the element's centre from there in design pixels (scaled by GuiManager.Scale).
	/// The size is Width x Height design pixels, or the texture's own size when they are 0. A label
	/// also has a text, placed from its TextPosition, anchored by TextAnchor, in FontPath's font.
	/// </summary>
	public class GuiElementInitParameters
	{
		public GuiElementInitParameters()
		{
			TextuteColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			Align = new Vector2(0.5f, 0.5f);
			Position = Vector2.zero;
			TextPosition = Vector2.zero;
			TextAnchor = TextAnchor.MiddleCenter;
			TextColor = Color.white;
		}

		/// <summary>
		/// The texture's Resources path; null or empty for an element without a picture.
		/// </summary>
		public string TexturePath { get; set; }

		/// <summary>
		/// The texture's tint, as a GUITexture's (0.5 grey shows the picture unchanged).
		/// </summary>
		public Color TextuteColor { get; set; }

		public Vector2 Position { get; set; }

		public Vector2 Align { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public string FontPath { get; set; }

		public TextAnchor TextAnchor { get; set; }

		public Vector2 TextPosition { get; set; }

		public Color TextColor { get; set; }
	}
}
