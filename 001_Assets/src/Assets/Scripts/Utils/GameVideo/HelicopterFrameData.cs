/*
 * Snapshot of one helicopter in a captured frame: placement, body rotation and crosshair point,
 * model and skin, fire flags, visibility and death effect, keyed by the user order number taken
 * from the scene helicopter.
 */
using UnityEngine;
using Assets.Resources.Objects.Helicopters.Scripts;

namespace Assets.Scripts.Utils.GameVideo
{
	public class HelicopterFrameData
	{
		public HelicopterFrameData()
		{
		}

		public Quaternion BodyRotation { get; set; }
		
		public Vector3 CrossHairPoint { get; set; }

		public HelicopterModelType HelicopterModel { get; set; }
        
        public Skin HelicopterSkin { get; set; }

		public bool IsFireBullet { get; set; }

        public bool IsFireRocket { get; set; }

		public Vector3 Position { get; set; }

		public Quaternion Rotation { get; set; }

		public bool ShowDeathEffect { get; set; }

		public int UserId { get; set; }

		public bool Visible { get; set; }
	}
}
