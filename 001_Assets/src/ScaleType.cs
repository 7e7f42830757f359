/// <summary>
/// How RectHelper turns a rectangle given in design units (a DeviceMultipliers.DefaultWidth by
/// DefaultHeight screen) into screen pixels. The position is always scaled; the size is scaled
/// by the size multiplier, or stretched with the screen.
/// </summary>
public enum ScaleType
{
	/// <summary>Width and height are scaled by DeviceMultipliers.SizeMultiplier.</summary>
	ScalePosition,

	/// <summary>The width follows the screen width; the height is scaled by SizeMultiplier.</summary>
	ScalePositionAndWidth,

	/// <summary>Width and height follow the screen's width and height.</summary>
	ScalePositionAndSize
}
