// Stand-in for the Unity engine (not available here): UnityEngine.Camera, clip planes and the perspective projection on the
// full 960x640 screen (Unity's default 60 degree field of view); nothing is rendered.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The vertical field of view in degrees.
		private const float FieldOfView = 60f;

		private float nearValue = 0.3f;
		private float farValue = 1000f;

		// The first enabled camera tagged MainCamera, else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Object found in EngineHost.FindLive(typeof(Camera)))
				{
					Camera camera = (Camera)found;
					if (!camera.enabled)
					{
						continue;
					}
					if (camera.CompareTag("MainCamera"))
					{
						return camera;
					}
					if (first == null)
					{
						first = camera;
					}
				}
				return first;
			}
		}

		public float nearClipPlane
		{
			get { return nearValue; }
			set { nearValue = value; }
		}

		public float farClipPlane
		{
			get { return farValue; }
			set { farValue = value; }
		}

		// Screen pixels, origin at the bottom left; z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float tanHalfFov = (float)Math.Tan(FieldOfView * 0.5f * Math.PI / 180.0);
			float halfHeight = Math.Abs(local.z) < 1e-6f ? 1e-6f * tanHalfFov : local.z * tanHalfFov;
			float width = Screen.width;
			float height = Screen.height;
			float halfWidth = halfHeight * (height > 0f ? width / height : 1f);
			float x = local.x / halfWidth * 0.5f + 0.5f;
			float y = local.y / halfHeight * 0.5f + 0.5f;
			return new Vector3(x * width, y * height, local.z);
		}
	}
}
