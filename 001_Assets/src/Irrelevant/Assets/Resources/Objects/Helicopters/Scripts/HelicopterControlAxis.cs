using System.Collections.Generic;
using UnityEngine;

namespace Irrelevant.Assets.Resources.Objects.Helicopters.Scripts
{
	/// <summary>
	/// The controls of one helicopter for this frame: the movement axes (strafe, altitude, forward,
	/// yaw), the camera tilt and the weapon buttons. A helicopter has two: one set from the player's
	/// input each frame, and one for impulses (a dodge, a crash) that Calm eases back to rest.
	/// A locked movement axis (the tutorial teaches one axis at a time) stays at 0 whatever is set.
	/// </summary>
	public class HelicopterControlAxis
	{
		public enum AxisLock
		{
			ForwardAxis,
			RotationAxis,
			HorizontalAxis,
			VerticalAxis
		}

		private readonly List<AxisLock> lockedAxes = new List<AxisLock>();
		private float horizontal;
		private float vertical;
		private float forward;
		private float rotation;

		public HelicopterControlAxis()
		{
			CalmSpeed = 1f;
		}

		/// <summary>
		/// Sideways movement, right positive.
		/// </summary>
		public float Horizontal
		{
			get { return horizontal; }
			set { horizontal = IsLocked(AxisLock.HorizontalAxis) ? 0f : value; }
		}

		/// <summary>
		/// Climb (positive) or descent.
		/// </summary>
		public float Vertical
		{
			get { return vertical; }
			set { vertical = IsLocked(AxisLock.VerticalAxis) ? 0f : value; }
		}

		/// <summary>
		/// Forward (positive) or backward flight.
		/// </summary>
		public float Forward
		{
			get { return forward; }
			set { forward = IsLocked(AxisLock.ForwardAxis) ? 0f : value; }
		}

		/// <summary>
		/// Yaw, right positive.
		/// </summary>
		public float Rotation
		{
			get { return rotation; }
			set { rotation = IsLocked(AxisLock.RotationAxis) ? 0f : value; }
		}

		/// <summary>
		/// This frame's change of the camera's pitch.
		/// </summary>
		public float VerticalCamera { get; set; }

		/// <summary>
		/// How fast Calm brings the movement axes back to rest: the share of their value lost per
		/// second.
		/// </summary>
		public float CalmSpeed { get; set; }

		public bool IsFireBullet { get; set; }

		public bool IsFireRocket { get; set; }

		public bool IsActivateActives { get; set; }

		public bool IsFireAutoAimingRocket { get; set; }

		public bool IsFireIRCM { get; set; }

		/// <summary>
		/// Eases the movement axes towards 0: each loses CalmSpeed times its value per second.
		/// </summary>
		public void Calm(float deltaTime)
		{
			float keep = Mathf.Clamp01(1f - CalmSpeed * deltaTime);
			horizontal *= keep;
			vertical *= keep;
			forward *= keep;
			rotation *= keep;
		}

		/// <summary>
		/// Locks (true) or unlocks (false) every movement axis; a locked axis is set to 0.
		/// </summary>
		public void LockAllAxes(bool isLocked)
		{
			lockedAxes.Clear();
			if (isLocked)
			{
				lockedAxes.Add(AxisLock.ForwardAxis);
				lockedAxes.Add(AxisLock.RotationAxis);
				lockedAxes.Add(AxisLock.HorizontalAxis);
				lockedAxes.Add(AxisLock.VerticalAxis);
				horizontal = vertical = forward = rotation = 0f;
			}
		}

		public void UnLockAxis(AxisLock axis)
		{
			lockedAxes.Remove(axis);
		}

		public void UnLockAllAxes()
		{
			LockAllAxes(false);
		}

		private bool IsLocked(AxisLock axis)
		{
			return lockedAxes.Contains(axis);
		}
	}
}
