using System.Text;
using UnityEngine;

/// <summary>
/// What the menus show of a map: its name, and its small picture on the server list and the map
/// strip. The maps have one name here, their level's name in words ("GreatIndustry" is "Great
/// Industry"), used both in full and under the small picture.
/// </summary>
public static class LevelHelper
{
	private const string SmallTexturePath = "GUI/Textures/Maps/Small/";

	public static Texture GetSmallTextureOfMap(Level level)
	{
		return CommonGameObject.Instance.MenuAndGameTextures[SmallTexturePath + level];
	}

	public static string GetFullNameOfMap(Level level)
	{
		return InWords(level.ToString());
	}

	public static string GetShortNameOfMap(Level level)
	{
		return InWords(level.ToString());
	}

	private static string InWords(string name)
	{
		StringBuilder words = new StringBuilder(name.Length + 4);
		for (int i = 0; i < name.Length; i++)
		{
			if (i > 0 && char.IsUpper(name[i]))
			{
				words.Append(' ');
			}
			words.Append(name[i]);
		}
		return words.ToString();
	}
}
