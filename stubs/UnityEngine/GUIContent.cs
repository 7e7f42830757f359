// Stand-in for the Unity engine (not available here): UnityEngine.GUIContent, the text, image and tooltip a GUI control shows.
namespace UnityEngine
{
	public class GUIContent
	{
		public GUIContent()
		{
			text = "";
			tooltip = "";
		}

		public GUIContent(string text) : this(text, null, "")
		{
		}

		public GUIContent(Texture image) : this("", image, "")
		{
		}

		public GUIContent(string text, Texture image) : this(text, image, "")
		{
		}

		public GUIContent(string text, string tooltip) : this(text, null, tooltip)
		{
		}

		public GUIContent(Texture image, string tooltip) : this("", image, tooltip)
		{
		}

		public GUIContent(string text, Texture image, string tooltip)
		{
			this.text = text;
			this.image = image;
			this.tooltip = tooltip;
		}

		public GUIContent(GUIContent src)
		{
			text = src.text;
			image = src.image;
			tooltip = src.tooltip;
		}

		public static GUIContent none
		{
			get { return new GUIContent(""); }
		}

		public string text { get; set; }

		public Texture image { get; set; }

		public string tooltip { get; set; }
	}
}
