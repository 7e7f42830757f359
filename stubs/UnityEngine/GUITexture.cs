// Stand-in for the Unity engine (not available here): UnityEngine.GUITexture, a flat image on the screen (not drawn; it
// shows in GUI's record of the screen).
namespace UnityEngine
{
	public class GUITexture : GUIElement
	{
		public GUITexture()
		{
			color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}

		public Texture texture { get; set; }

		public Color color { get; set; }

		// Pixels added to the size given by the transform's scale (a fraction of the screen), as Unity's.
		public Rect pixelInset { get; set; }

		public override Rect GetScreenRect()
		{
			Vector2 anchor = ScreenAnchor();
			Vector3 scale = transform == null ? Vector3.zero : transform.localScale;
			float scaledWidth = scale.x * Screen.width;
			float scaledHeight = scale.y * Screen.height;
			Rect inset = pixelInset;
			return new Rect(anchor.x - scaledWidth / 2f + inset.x, anchor.y - scaledHeight / 2f + inset.y, scaledWidth + inset.width, scaledHeight + inset.height);
		}

		internal override GuiRecord ToRecord()
		{
			if (texture == null)
			{
				return null;
			}
			Rect screen = GetScreenRect();
			Rect shown = new Rect(screen.x, Screen.height - screen.yMax, screen.width, screen.height);
			return new GuiRecord("guitexture", shown, null, texture.name);
		}
	}
}
