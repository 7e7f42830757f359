using UnityEngine;

/// <summary>
/// A bullet or rocket that ProjectileFactory keeps for reuse: removed, it is disabled (stops and
/// hides its body) and queued; reused, it is enabled again at its new start.
/// </summary>
public class ClientProjectileBase : ProjectileBase
{
	/// <summary>
	/// The part that is drawn (the child "body", or the object itself).
	/// </summary>
	public Transform BodyTransform { get; set; }

	public GameObject BodyObject { get; set; }

	/// <summary>
	/// The camera looking at the projectile (the main camera).
	/// </summary>
	public Transform CameraTransform
	{
		get
		{
			var camera = Camera.main;
			return camera != null ? camera.transform : Transform;
		}
	}

	public virtual void Disable()
	{
		Enabled = false;
		if (BodyObject != null && BodyObject != gameObject)
		{
			BodyObject.SetActive(false);
		}
	}

	public virtual void Enable(Vector3 position, Vector3 forward)
	{
		Transform.position = position;
		Transform.forward = forward;
		if (BodyObject != null)
		{
			BodyObject.SetActive(true);
		}
		Enabled = true;
	}

	protected override void Start()
	{
		base.Start();
		BodyTransform = Transform.FindChild("body");
		if (BodyTransform == null)
		{
			BodyTransform = Transform;
		}
		BodyObject = BodyTransform.gameObject;
	}
}
