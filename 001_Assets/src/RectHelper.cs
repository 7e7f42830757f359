using UnityEngine;

/// <summary>
/// Turns rectangles given in design units into screen rectangles.
/// A position is scaled around an anchor point, the "not scale from" point: the anchor itself
/// moves with the screen (its x by HorizontalMultiplier, its y by VerticalMultiplier) and the
/// distance from the anchor is scaled by SizeMultiplier, so groups of elements keep their shape
/// and stick to the part of the screen their anchor names (0 = left or top edge, 960 or 640 =
/// right or bottom edge, the middle = centred). An anchor of -1 makes the position itself the
/// anchor, so it moves in proportion to the screen.
/// </summary>
public static class RectHelper
{
	public const int NoAnchor = -1;

	public static Rect CreateScaledRect(ScaleType scaleType, float left, float top, float width, float height)
	{
		return CreateScaledRect(scaleType, left, top, width, height, 0, 0);
	}

	public static Rect CreateScaledRect(ScaleType scaleType, float left, float top, float width, float height,
										float leftNotScaleFrom, float topNotScaleFrom)
	{
		float sizeMultiplier = DeviceMultipliers.SizeMultiplier;
		float horizontalMultiplier = DeviceMultipliers.HorizontalMultiplier;
		float verticalMultiplier = DeviceMultipliers.VerticalMultiplier;

		float x = ScaleCoordinate(left, leftNotScaleFrom, horizontalMultiplier, sizeMultiplier);
		float y = ScaleCoordinate(top, topNotScaleFrom, verticalMultiplier, sizeMultiplier);

		float scaledWidth = width * sizeMultiplier;
		float scaledHeight = height * sizeMultiplier;
		if (scaleType == ScaleType.ScalePositionAndWidth || scaleType == ScaleType.ScalePositionAndSize)
		{
			scaledWidth = width * horizontalMultiplier;
		}
		if (scaleType == ScaleType.ScalePositionAndSize)
		{
			scaledHeight = height * verticalMultiplier;
		}

		return new Rect(x, y, scaledWidth, scaledHeight);
	}

	/// <summary>
	/// True when the touch falls inside the rectangle. Touches count from the bottom of the
	/// screen, GUI rectangles from the top.
	/// </summary>
	public static bool IsTouchInRect(Touch touch, Rect rect)
	{
		Vector2 guiPosition = new Vector2(touch.position.x, DeviceMultipliers.ScreenHeight - touch.position.y);
		return rect.Contains(guiPosition);
	}

	private static float ScaleCoordinate(float value, float anchor, float axisMultiplier, float sizeMultiplier)
	{
		if (anchor == NoAnchor)
		{
			return value * axisMultiplier;
		}
		return anchor * axisMultiplier + (value - anchor) * sizeMultiplier;
	}
}
