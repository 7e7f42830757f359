using UnityEngine;

/// <summary>
/// Screen scaling of the OnGUI menus. The menus are laid out in design units on a
/// DefaultWidth x DefaultHeight screen (960 x 640); the multipliers turn those units into pixels
/// of the real screen. SizeMultiplier keeps proportions (the smaller of the two axes), so
/// sizes never overflow the screen.
/// </summary>
public static class DeviceMultipliers
{
	private const int DesignWidth = 960;
	private const int DesignHeight = 640;

	private static int defaultWidth = DesignWidth;

	/// <summary>
	/// The design width. The main menu widens it while it draws its navigation row, so that a
	/// seventh icon fits on desktops, and sets it back afterwards.
	/// </summary>
	public static int DefaultWidth
	{
		get { return defaultWidth; }
		set { defaultWidth = value > 0 ? value : DesignWidth; }
	}

	public static int DefaultHeight
	{
		get { return DesignHeight; }
	}

	public static int ScreenWidth
	{
		get { return Screen.width; }
	}

	public static int ScreenHeight
	{
		get { return Screen.height; }
	}

	/// <summary>Screen pixels per design unit across.</summary>
	public static float HorizontalMultiplier
	{
		get { return (float)ScreenWidth / DefaultWidth; }
	}

	/// <summary>Screen pixels per design unit down; used for stretched heights.</summary>
	internal static float VerticalMultiplier
	{
		get { return (float)ScreenHeight / DefaultHeight; }
	}

	/// <summary>Screen pixels per design unit for sizes: the smaller of the two multipliers.</summary>
	public static float SizeMultiplier
	{
		get { return Mathf.Min(HorizontalMultiplier, VerticalMultiplier); }
	}
}
