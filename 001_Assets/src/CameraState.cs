/// <summary>
/// The view the player flies with (GuiManager.CameraView): behind the helicopter, from its nose, or
/// from inside the cockpit.
/// </summary>
public enum CameraState
{
	ThirdPerson,
	FrontView,
	InCockpit
}
