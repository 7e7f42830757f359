// Stand-in for the Unity engine (not available here): UnityEngine.GUIContent, the text a GUI control shows.
namespace UnityEngine
{
	public class GUIContent
	{
		public GUIContent()
		{
			text = "";
		}

		public GUIContent(string text)
		{
			this.text = text;
		}

		public string text { get; set; }
	}
}
