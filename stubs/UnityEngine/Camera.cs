// Stand-in for the Unity engine (not available here): UnityEngine.Camera, settings and projection math on the 960x640 screen.
// Perspective from fieldOfView (or orthographic); nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		private float fieldOfViewValue = 60f;
		private float nearValue = 0.3f;
		private float farValue = 1000f;
		private float orthographicSizeValue = 5f;
		private int cullingMaskValue = -1;
		private CameraClearFlags clearFlagsValue = CameraClearFlags.Skybox;
		private Color background = new Color(0.192f, 0.302f, 0.475f, 0f);
		private Rect viewport = new Rect(0f, 0f, 1f, 1f);
		private float aspectValue;
		private bool aspectSet;

		// The first enabled camera tagged MainCamera, else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera[] cameras = allCameras;
				foreach (Camera camera in cameras)
				{
					if (camera.CompareTag("MainCamera"))
					{
						return camera;
					}
				}
				return cameras.Length > 0 ? cameras[0] : null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (Object found in EngineHost.FindLive(typeof(Camera)))
				{
					Camera camera = (Camera)found;
					if (camera.enabled)
					{
						cameras.Add(camera);
					}
				}
				return cameras.ToArray();
			}
		}

		public float fieldOfView
		{
			get { return fieldOfViewValue; }
			set { fieldOfViewValue = value; }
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

		public float depth { get; set; }

		public int cullingMask
		{
			get { return cullingMaskValue; }
			set { cullingMaskValue = value; }
		}

		public CameraClearFlags clearFlags
		{
			get { return clearFlagsValue; }
			set { clearFlagsValue = value; }
		}

		public Color backgroundColor
		{
			get { return background; }
			set { background = value; }
		}

		public bool orthographic { get; set; }

		public float orthographicSize
		{
			get { return orthographicSizeValue; }
			set { orthographicSizeValue = value; }
		}

		// The viewport in normalized screen coordinates.
		public Rect rect
		{
			get { return viewport; }
			set { viewport = value; }
		}

		public Rect pixelRect
		{
			get { return new Rect(viewport.x * Screen.width, viewport.y * Screen.height, viewport.width * Screen.width, viewport.height * Screen.height); }
			set { viewport = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}

		public float pixelWidth
		{
			get { return pixelRect.width; }
		}

		public float pixelHeight
		{
			get { return pixelRect.height; }
		}

		public float aspect
		{
			get { return aspectSet ? aspectValue : (pixelHeight > 0f ? pixelWidth / pixelHeight : 1f); }
			set
			{
				aspectValue = value;
				aspectSet = true;
			}
		}

		public void ResetAspect()
		{
			aspectSet = false;
		}

		private float TanHalfFov
		{
			get { return (float)Math.Tan(fieldOfViewValue * 0.5f * Math.PI / 180.0); }
		}

		// x, y in 0..1 over the viewport; z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = orthographic ? orthographicSizeValue : Math.Abs(local.z) < 1e-6f ? 1e-6f * TanHalfFov : local.z * TanHalfFov;
			float halfWidth = halfHeight * aspect;
			return new Vector3(local.x / halfWidth * 0.5f + 0.5f, local.y / halfHeight * 0.5f + 0.5f, local.z);
		}

		// Screen pixels, origin at the bottom left; z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 viewportPoint = WorldToViewportPoint(position);
			Rect pixels = pixelRect;
			return new Vector3(pixels.x + viewportPoint.x * pixels.width, pixels.y + viewportPoint.y * pixels.height, viewportPoint.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfHeight = orthographic ? orthographicSizeValue : position.z * TanHalfFov;
			float halfWidth = halfHeight * aspect;
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * halfWidth, (position.y - 0.5f) * 2f * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect pixels = pixelRect;
			return new Vector3((position.x - pixels.x) / pixels.width, (position.y - pixels.y) / pixels.height, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		// From the near plane through the point.
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearValue));
			Vector3 direction = orthographic ? transform.forward : origin - transform.position;
			return new Ray(origin, direction);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}
	}
}
