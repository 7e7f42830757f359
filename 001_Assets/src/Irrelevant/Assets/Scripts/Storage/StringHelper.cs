using System.Text;

namespace Irrelevant.Assets.Scripts.Storage
{
	/// <summary>Text taken from the player (a pilot's name) made fit to show to others and to keep.</summary>
	public static class StringHelper
	{
		/// <summary>
		/// Without control characters (line breaks, tabs) and without spaces at either end; null
		/// gives an empty text.
		/// </summary>
		public static string ProcessString(string text)
		{
			if (text == null)
			{
				return string.Empty;
			}
			StringBuilder result = new StringBuilder(text.Length);
			foreach (char character in text)
			{
				if (!char.IsControl(character))
				{
					result.Append(character);
				}
			}
			return result.ToString().Trim();
		}
	}
}
