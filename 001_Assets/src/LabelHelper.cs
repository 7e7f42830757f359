using UnityEngine;

/// <summary>Draws the menus' text labels.</summary>
public static class LabelHelper
{
	public static void GuiLabel(this Rect rect, string text, GUIStyle style)
	{
		GUI.Label(rect, text, style);
	}
}
