// Stand-in for the Unity engine (not available here): UnityEngine.TextAsset, a data file's text and bytes (Resources makes them from the files).
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private string content;
		private byte[] data;

		public TextAsset(string name, string text)
		{
			this.name = name;
			content = text ?? "";
			data = Encoding.UTF8.GetBytes(content);
		}

		public TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			data = bytes ?? new byte[0];
			content = Encoding.UTF8.GetString(data);
		}

		public string text
		{
			get { return content; }
		}

		public byte[] bytes
		{
			get { return data; }
		}

		public override string ToString()
		{
			return content;
		}
	}
}
