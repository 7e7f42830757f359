using UnityEngine;

/// <summary>
/// The menu palette and the GUI tint. Opacity and colour act on GUI.color, so they apply to
/// everything drawn until they are reset.
/// </summary>
public static class ColorHelper
{
	public static readonly Color AlmostWhiteColor = new Color(0.93f, 0.95f, 0.97f, 1f);
	public static readonly Color GreyColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	public static readonly Color LightGreyColor = new Color(0.72f, 0.74f, 0.76f, 1f);
	public static readonly Color DarkGreyColor = new Color(0.3f, 0.31f, 0.33f, 1f);
	public static readonly Color OrangeColor = new Color(1f, 0.6f, 0.1f, 1f);
	public static readonly Color LightOrangeColor = new Color(1f, 0.78f, 0.45f, 1f);
	public static readonly Color LightBlueColor = new Color(0.55f, 0.78f, 0.95f, 1f);
	public static readonly Color DarkBlueColor = new Color(0.1f, 0.22f, 0.45f, 1f);

	/// <summary>Keeps the GUI colour and sets its alpha.</summary>
	public static void SetOpacity(float opacity)
	{
		Color color = GUI.color;
		GUI.color = new Color(color.r, color.g, color.b, Mathf.Clamp01(opacity));
	}

	public static void ResetOpacity()
	{
		SetOpacity(1f);
	}

	/// <summary>Tints everything drawn after it with the colour, at the given opacity.</summary>
	public static void SetGuiColor(Color color, float opacity)
	{
		GUI.color = new Color(color.r, color.g, color.b, Mathf.Clamp01(opacity));
	}

	/// <summary>Back to no tint; the opacity is kept.</summary>
	public static void ResetColor()
	{
		GUI.color = new Color(1f, 1f, 1f, GUI.color.a);
	}
}
