// Stand-in for the Unity engine (not available here): UnityEngine.GUIStyleState, the look of a GUIStyle in one state (its text colour).
namespace UnityEngine
{
	public class GUIStyleState
	{
		public GUIStyleState()
		{
			textColor = Color.black;
		}

		public Color textColor { get; set; }

		internal GUIStyleState Copy()
		{
			GUIStyleState copy = new GUIStyleState();
			copy.textColor = textColor;
			return copy;
		}
	}
}
