using UnityEngine;

namespace Irrelevant.Assets.Scripts.GuiMenu
{
	public static partial class GuiMenuCommon
	{
		/// <summary>
		/// Turns the menu's helicopter model about the vertical axis while one finger (or the left
		/// mouse button) drags across the screen; on release it keeps spinning and slows down.
		/// Called once a frame by the screens that show the model.
		/// </summary>
		public static class RotateHelicopterTouch
		{
			private const float DegreesPerPixel = 0.3f;
			private const float SpinSlowDownPerSecond = 3f;

			private static bool isDragging;
			private static float lastPointerX;
			private static float spinSpeed;

			public static void UpdateTouchForRotation()
			{
				GameObject model = Helicopter.Model;
				if (model == null)
				{
					isDragging = false;
					spinSpeed = 0;
					return;
				}

				float deltaTime = Time.unscaledDeltaTime;
				bool isDown = false;
				float deltaX = 0;

				if (Input.touchCount == 1)
				{
					Touch touch = Input.GetTouch(0);
					isDown = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
					if (touch.phase == TouchPhase.Moved)
					{
						deltaX = touch.deltaPosition.x;
					}
				}
				else if (Input.touchCount == 0 && Input.GetMouseButton(0))
				{
					isDown = true;
					float pointerX = Input.mousePosition.x;
					if (isDragging)
					{
						deltaX = pointerX - lastPointerX;
					}
					lastPointerX = pointerX;
				}
				isDragging = isDown;

				float degrees;
				if (isDown)
				{
					degrees = -deltaX * DegreesPerPixel / DeviceMultipliers.SizeMultiplier;
					spinSpeed = deltaTime > 0 ? degrees / deltaTime : 0;
				}
				else
				{
					degrees = spinSpeed * deltaTime;
					spinSpeed -= spinSpeed * Mathf.Min(1f, SpinSlowDownPerSecond * deltaTime);
				}

				if (degrees != 0)
				{
					model.transform.Rotate(0, degrees, 0);
				}
			}
		}
	}
}
