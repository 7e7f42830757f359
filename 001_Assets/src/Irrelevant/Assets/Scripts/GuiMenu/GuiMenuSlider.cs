using UnityEngine;

namespace Irrelevant.Assets.Scripts.GuiMenu
{
	// Irrelevant.Assets.Scripts.GUI is a namespace, so the bare name would find it before UnityEngine's.
	using GUI = UnityEngine.GUI;

	/// <summary>
	/// A scrolled area of a menu, dragged with a finger or the mouse (and scrolled with the wheel).
	/// BeginSlider opens the area (a GUI scroll view without Unity's own bars), the caller draws
	/// its rows in content coordinates, EndSlider closes it. Update, called once a frame, follows
	/// the drag; IsMoving is true while a drag has moved far enough to be a scroll rather than a
	/// tap, so callers leave out their row buttons then.
	/// </summary>
	public class GuiMenuSlider
	{
		private const float DragThreshold = 10f;
		private const float WheelStep = 60f;

		private Vector2 scrollPosition;
		private Rect viewRect;
		private Rect contentRect;
		private bool isPressed;
		private Vector2 pressPosition;
		private Vector2 pressScrollPosition;

		public bool IsMoving { get; private set; }

		public void BeginSlider(int left, int top, int width, int height, float leftNotScaleFrom, float topNotScaleFrom,
								int minX, int minY, int maxX, int maxY)
		{
			BeginSlider(left, top, width, height, leftNotScaleFrom, topNotScaleFrom, minX, minY, maxX, maxY,
						GuiMenuSliderType.Vertical, ScaleType.ScalePosition, ScaleType.ScalePosition);
		}

		/// <summary>
		/// The view is at left, top (width x height) around the anchor; the content spans minX..maxX
		/// and minY..maxY in content units. The scale types say how the view and the content are
		/// scaled to the screen.
		/// </summary>
		public void BeginSlider(int left, int top, int width, int height, float leftNotScaleFrom, float topNotScaleFrom,
								int minX, int minY, int maxX, int maxY,
								GuiMenuSliderType sliderType, ScaleType viewScaleType, ScaleType contentScaleType)
		{
			viewRect = RectHelper.CreateScaledRect(viewScaleType, left, top, width, height, leftNotScaleFrom, topNotScaleFrom);
			contentRect = RectHelper.CreateScaledRect(contentScaleType, minX, minY, maxX - minX, maxY - minY);
			ClampScrollPosition();
			scrollPosition = GUI.BeginScrollView(viewRect, scrollPosition, contentRect, GUIStyle.none, GUIStyle.none);
		}

		public void EndSlider()
		{
			GUI.EndScrollView();
		}

		/// <summary>True when a row at top (height high), in content units, shows in the view.</summary>
		public bool IsRectVisibleVerticale(int top, int height)
		{
			float multiplier = DeviceMultipliers.SizeMultiplier;
			float rowTop = top * multiplier;
			float rowBottom = (top + height) * multiplier;
			return rowBottom > scrollPosition.y && rowTop < scrollPosition.y + viewRect.height;
		}

		/// <summary>
		/// A thin bar at left, top (height high), around the anchor, with a thumb showing the part
		/// of the content in view. Nothing is drawn when all of the content fits.
		/// </summary>
		public void DrawVerticalScrollBar(int left, int top, int height, float leftNotScaleFrom, float topNotScaleFrom)
		{
			float hiddenHeight = contentRect.height - viewRect.height;
			if (hiddenHeight <= 0 || contentRect.height <= 0)
			{
				return;
			}

			Rect barRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, 6, height, leftNotScaleFrom, topNotScaleFrom);
			GUI.DrawTexture(barRect, CommonGameObject.Instance.MenuAndGameTextures[GuiMenuCommon.ScrollBarTexture]);

			float thumbHeight = Mathf.Max(barRect.height * viewRect.height / contentRect.height, barRect.width * 2);
			float thumbTop = barRect.y + (barRect.height - thumbHeight) * Mathf.Clamp01(scrollPosition.y / hiddenHeight);
			Rect thumbRect = new Rect(barRect.x, thumbTop, barRect.width, thumbHeight);
			GUI.DrawTexture(thumbRect, CommonGameObject.Instance.MenuAndGameTextures[GuiMenuCommon.ScrollThumbTexture]);
		}

		/// <summary>Follows a drag that started in the view: one finger, or the left mouse button.</summary>
		public void Update()
		{
			bool isDown = false;
			bool justPressed = false;
			Vector2 pointer = Vector2.zero;

			if (Input.touchCount == 1)
			{
				Touch touch = Input.GetTouch(0);
				pointer = ToGuiPosition(touch.position);
				isDown = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
				justPressed = touch.phase == TouchPhase.Began;
			}
			else if (Input.touchCount == 0)
			{
				pointer = ToGuiPosition(Input.mousePosition);
				isDown = Input.GetMouseButton(0);
				justPressed = Input.GetMouseButtonDown(0);
				ScrollWithWheel(pointer);
			}

			if (justPressed && viewRect.Contains(pointer))
			{
				isPressed = true;
				IsMoving = false;
				pressPosition = pointer;
				pressScrollPosition = scrollPosition;
			}

			if (!isDown)
			{
				isPressed = false;
				IsMoving = false;
				return;
			}

			if (isPressed)
			{
				float dragged = pointer.y - pressPosition.y;
				if (Mathf.Abs(dragged) > DragThreshold)
				{
					IsMoving = true;
				}
				if (IsMoving)
				{
					scrollPosition = new Vector2(scrollPosition.x, pressScrollPosition.y - dragged);
					ClampScrollPosition();
				}
			}
		}

		/// <summary>Back to the top, with no drag going on.</summary>
		public void Reset()
		{
			scrollPosition = Vector2.zero;
			isPressed = false;
			IsMoving = false;
		}

		private void ScrollWithWheel(Vector2 pointer)
		{
			float wheel = Input.GetAxis("Mouse ScrollWheel");
			if (wheel != 0 && viewRect.Contains(pointer))
			{
				scrollPosition = new Vector2(scrollPosition.x, scrollPosition.y - wheel * WheelStep * DeviceMultipliers.SizeMultiplier);
				ClampScrollPosition();
			}
		}

		private void ClampScrollPosition()
		{
			float maxY = Mathf.Max(0, contentRect.height - viewRect.height);
			scrollPosition = new Vector2(0, Mathf.Clamp(scrollPosition.y, 0, maxY));
		}

		private static Vector2 ToGuiPosition(Vector3 screenPosition)
		{
			return new Vector2(screenPosition.x, DeviceMultipliers.ScreenHeight - screenPosition.y);
		}
	}
}
