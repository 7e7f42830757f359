using UnityEngine;

/// <summary>
/// A shield bubble around a helicopter (on the shield prefabs): sized to the helicopter's body,
/// kept on it and turned to the camera. It goes when its helicopter does.
/// </summary>
public class RotateToFaceCamera : UnityBehaviour
{
	/// <summary>
	/// The bubble's radius when the body's size is not known.
	/// </summary>
	private const float DefaultRadius = 10f;

	private Transform root;
	private Transform body;

	/// <summary>
	/// Follows the helicopter (root) around its body, with a radius of half the body mesh's largest
	/// size.
	/// </summary>
	public void SetRadius(Transform helicopterRoot, Transform helicopterBody, MeshFilter meshFilter)
	{
		root = helicopterRoot;
		body = helicopterBody;
		float radius = DefaultRadius;
		if (meshFilter != null && meshFilter.sharedMesh != null)
		{
			Vector3 size = Vector3.Scale(meshFilter.sharedMesh.bounds.size, helicopterBody.lossyScale);
			float largest = Mathf.Max(size.x, Mathf.Max(size.y, size.z));
			if (largest > 0f)
			{
				radius = largest / 2f;
			}
		}
		Transform.localScale = Vector3.one * radius * 2f;
		Follow();
	}

	protected override void Update()
	{
		if (root == null)
		{
			Destroy(gameObject);
			return;
		}
		Follow();
	}

	private void Follow()
	{
		if (body != null)
		{
			Transform.position = body.position;
		}
		var camera = Camera.main;
		if (camera != null && camera.transform.position != Transform.position)
		{
			Transform.rotation = Quaternion.LookRotation(camera.transform.position - Transform.position);
		}
	}
}
