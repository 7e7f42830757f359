// Stand-in for the Unity engine (not available here): UnityEngine.GUIText, a text on the screen (not drawn; it shows in
// GUI's record of the screen). Its size comes from the text as GUIStyle.CalcSize gives it.
namespace UnityEngine
{
	public class GUIText : GUIElement
	{
		private Material ownMaterial;

		public GUIText()
		{
			text = "";
			anchor = TextAnchor.UpperLeft;
			alignment = TextAnchor.UpperLeft;
		}

		public string text { get; set; }

		public Font font { get; set; }

		public TextAnchor anchor { get; set; }

		public TextAnchor alignment { get; set; }

		public Vector2 pixelOffset { get; set; }

		// The text's colour is its material's colour.
		public Material material
		{
			get
			{
				if (ownMaterial == null)
				{
					ownMaterial = new Material();
				}
				return ownMaterial;
			}
			set { ownMaterial = value; }
		}

		public Color color
		{
			get { return material.color; }
			set { material.color = value; }
		}

		public override Rect GetScreenRect()
		{
			Vector2 size = new GUIStyle().CalcSize(new GUIContent(text));
			Vector2 anchorPoint = ScreenAnchor() + pixelOffset;
			float x = anchorPoint.x;
			float y = anchorPoint.y - size.y;
			int column = (int)anchor % 3;
			int row = (int)anchor / 3;
			if (column == 1)
			{
				x -= size.x / 2f;
			}
			else if (column == 2)
			{
				x -= size.x;
			}
			if (row == 1)
			{
				y += size.y / 2f;
			}
			else if (row == 2)
			{
				y += size.y;
			}
			return new Rect(x, y, size.x, size.y);
		}

		internal override GuiRecord ToRecord()
		{
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			Rect screen = GetScreenRect();
			Rect shown = new Rect(screen.x, Screen.height - screen.yMax, screen.width, screen.height);
			return new GuiRecord("guitext", shown, text, null);
		}
	}
}
