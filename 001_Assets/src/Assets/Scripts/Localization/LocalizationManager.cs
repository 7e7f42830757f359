using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Localization
{
	/// <summary>
	/// Texts by key, read from the text table Resources/Localization/English.txt: one "Key=Text" a line,
	/// the key being a LocalizationKey name; "\n" in a text is a line break; blank lines and lines starting
	/// with '#' are skipped.
	/// </summary>
	public static class LocalizationManager
	{
		private const string TableFolder = "Localization/";

		private static Dictionary<string, string> texts;

		/// <summary>
		/// The text of the key. A key missing from the table gives its own name, so the gap shows on screen.
		/// </summary>
		public static string ToLocalizedString(this LocalizationKey key)
		{
			string name = key.ToString();
			string text;
			if (Texts.TryGetValue(name, out text))
			{
				return text;
			}

			return name;
		}

		private static Dictionary<string, string> Texts
		{
			get
			{
				if (texts == null)
				{
					texts = LoadTable(TableFolder + Language.English);
				}

				return texts;
			}
		}

		private static Dictionary<string, string> LoadTable(string path)
		{
			var table = new Dictionary<string, string>();
			// Resources would name the namespace Assets.Resources here.
			TextAsset asset = UnityEngine.Resources.Load<TextAsset>(path);
			if (asset == null)
			{
				Debug.LogError("Text table not found: " + path);
				return table;
			}

			string[] lines = asset.text.Split(new[] { '\n' }, StringSplitOptions.None);
			foreach (string rawLine in lines)
			{
				string line = rawLine.TrimEnd('\r');
				if (line.Length == 0 || line[0] == '#')
				{
					continue;
				}

				int separator = line.IndexOf('=');
				if (separator <= 0)
				{
					continue;
				}

				string key = line.Substring(0, separator).Trim();
				table[key] = line.Substring(separator + 1).Replace("\\n", "\n");
			}

			return table;
		}
	}
}
