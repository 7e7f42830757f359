using UnityEngine;

/// <summary>
/// A mark the HUD keeps over an object (GuiManager.SetGuiTarget): green for a friend, red for a
/// target to shoot.
/// </summary>
public class GuiTarget
{
	public GuiTarget(Transform target, bool isFriendly)
	{
		Target = target;
		IsFriendly = isFriendly;
	}

	public Transform Target { get; private set; }

	public bool IsFriendly { get; private set; }
}
