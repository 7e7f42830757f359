using UnityEngine;

/// <summary>
/// The shared label style of the menus. Every caller gets the same style object, reset to the
/// default alignment and colour, and sets what it needs before drawing; the font and its size
/// are set by FontHelper.SetFontSize.
/// </summary>
public static class StyleHelper
{
	private static GUIStyle labelStyle;

	public static GUIStyle LabelStyle
	{
		get
		{
			GUIStyle style = SharedLabelStyle;
			style.alignment = TextAnchor.UpperLeft;
			style.normal.textColor = Color.white;
			return style;
		}
	}

	/// <summary>The same style object without the reset, for FontHelper.</summary>
	internal static GUIStyle SharedLabelStyle
	{
		get
		{
			if (labelStyle == null)
			{
				labelStyle = new GUIStyle("label");
				labelStyle.wordWrap = true;
			}
			return labelStyle;
		}
	}

	public static GUIContent GuiContent(string text)
	{
		return new GUIContent(text);
	}

	/// <summary>The width of the text in the style, in design units.</summary>
	public static int GetStringWidth(string text, GUIStyle style)
	{
		float pixels = style.CalcSize(GuiContent(text)).x;
		return Mathf.CeilToInt(pixels / DeviceMultipliers.SizeMultiplier);
	}
}
