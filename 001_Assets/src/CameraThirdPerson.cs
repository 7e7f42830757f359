using UnityEngine;

/// <summary>
/// The game camera (on the main camera): Init puts it on a helicopter's camera mount
/// (HelicopterModel.CameraObjectTransform), behind and above the helicopter, and gives it to the
/// model, which then places and turns it with the view (own helicopter) and aims the crosshair
/// from it. Init on another helicopter follows that one (watching while waiting for a round).
/// </summary>
public class CameraThirdPerson : UnityBehaviour
{
	private static readonly Vector3 BehindPosition = new Vector3(0f, 3.5f, -22f);

	/// <summary>
	/// The helicopter followed, or null.
	/// </summary>
	public Helicopter Target { get; private set; }

	public void Init(Helicopter helicopter)
	{
		var model = helicopter.Model;
		if (model == null || model.CameraObjectTransform == null)
		{
			return;
		}
		if (Target != null && Target != helicopter && Target.Model != null)
		{
			Target.Model.SetCameraTransform(null);
		}
		Target = helicopter;
		Transform.parent = model.CameraObjectTransform;
		Transform.localPosition = BehindPosition;
		Transform.localRotation = Quaternion.identity;
		model.SetCameraTransform(Transform);
	}
}
