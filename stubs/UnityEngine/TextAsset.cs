// Stand-in for the Unity engine (not available here): UnityEngine.TextAsset, a data file's text (Resources makes them from the files).
namespace UnityEngine
{
	public class TextAsset : Object
	{
		private string content;

		public TextAsset(string name, string text)
		{
			this.name = name;
			content = text ?? "";
		}

		public string text
		{
			get { return content; }
		}

		public override string ToString()
		{
			return content;
		}
	}
}
