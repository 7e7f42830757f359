using System.Collections.Generic;
using Assets.Scripts.Utils;
using UnityEngine;

/// <summary>
/// Chooses the GUI font for a design size. The size is scaled to the screen and the nearest
/// bitmap font of the game's Gost family is loaded (GameFont paths). The font becomes the skin's
/// font, so every style without a font of its own uses it, and the shared label style gets the
/// pixel size.
/// </summary>
public static class FontHelper
{
	private static readonly int[] GostSizes = { 8, 12, 15, 18, 20, 24, 30, 36, 40, 48, 58, 72, 108, 144 };

	private static Dictionary<string, Font> loadedFonts = new Dictionary<string, Font>();

	public static void SetFontSize(FontSize fontSize)
	{
		int pixels = Mathf.Max(1, Mathf.RoundToInt((int)fontSize * DeviceMultipliers.SizeMultiplier));
		Font font = GetFont(GameFont.WestFontPathBeginning + GetNearestGostSize(pixels));

		GUI.skin.font = font;
		GUIStyle labelStyle = StyleHelper.SharedLabelStyle;
		labelStyle.font = font;
		labelStyle.fontSize = pixels;
	}

	private static int GetNearestGostSize(int pixels)
	{
		int nearest = GostSizes[0];
		for (int i = 1; i < GostSizes.Length; i++)
		{
			if (Mathf.Abs(GostSizes[i] - pixels) < Mathf.Abs(nearest - pixels))
			{
				nearest = GostSizes[i];
			}
		}
		return nearest;
	}

	private static Font GetFont(string path)
	{
		Font font;
		if (!loadedFonts.TryGetValue(path, out font) || font == null)
		{
			font = Resources.Load(path, typeof(Font)) as Font;
			loadedFonts[path] = font;
		}
		return font;
	}
}
