using UnityEngine;

/// <summary>
/// A HUD picture that works as a button: pressed while a touch or the held mouse button is on it.
/// </summary>
public class GuiButton : GuiImage
{
	/// <summary>
	/// Held down this frame.
	/// </summary>
	public bool IsPressed { get; private set; }

	/// <summary>
	/// Pressed down in this frame (true for one frame per press).
	/// </summary>
	public bool IsClicked { get; private set; }

	protected override void Update()
	{
		bool wasPressed = IsPressed;
		IsPressed = false;
		if (Visible)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && Image.HitTest(touch.position))
				{
					IsPressed = true;
				}
			}
			if (Input.GetMouseButton(0) && Image.HitTest(Input.mousePosition))
			{
				IsPressed = true;
			}
		}
		IsClicked = IsPressed && !wasPressed;
	}
}
