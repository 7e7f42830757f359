// Stand-in for the Unity engine (not available here): UnityEngine.GUISkin, the font and the built-in style the game looks up by name ("label").
namespace UnityEngine
{
	public class GUISkin : Object
	{
		private readonly GUIStyle label;

		public GUISkin()
		{
			label = new GUIStyle();
			label.name = "label";
			label.wordWrap = true;
			label.padding = new RectOffset(2, 2, 1, 2);
			label.normal.textColor = Color.white;
		}

		public Font font { get; set; }

		// The style of that name (case ignored); GUIStyle.none, with a warning, if the skin has none of that name.
		public GUIStyle GetStyle(string styleName)
		{
			if (string.Equals(label.name, styleName, System.StringComparison.OrdinalIgnoreCase))
			{
				return label;
			}
			Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return GUIStyle.none;
		}
	}
}
