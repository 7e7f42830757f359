// Stand-in for the Unity engine (not available here): UnityEngine.GUIStyleState, the look of a GUIStyle in one state.
namespace UnityEngine
{
	public class GUIStyleState
	{
		public GUIStyleState()
		{
			textColor = Color.black;
		}

		public Texture2D background { get; set; }

		public Color textColor { get; set; }

		internal GUIStyleState Copy()
		{
			GUIStyleState copy = new GUIStyleState();
			copy.background = background;
			copy.textColor = textColor;
			return copy;
		}
	}
}
