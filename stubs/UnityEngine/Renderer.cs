// Stand-in for the Unity engine (not available here): UnityEngine.Renderer, what makes an object visible; it keeps its
// material (nothing is drawn). isVisible: its position is within the main camera's view.
namespace UnityEngine
{
	public class Renderer : Component
	{
		private bool enabledValue = true;
		private Material materialValue;
		// The instance id of the renderer that made materialValue its own copy (Unity copies on first use of material).
		private int materialOwnerId;

		public bool enabled
		{
			get { return enabledValue; }
			set { enabledValue = value; }
		}

		// This renderer's own copy of its material (made on first use, as Unity does).
		public Material material
		{
			get
			{
				if (materialOwnerId != GetInstanceID())
				{
					Material own = new Material();
					if (materialValue != null)
					{
						own = new Material(materialValue);
						own.name = materialValue.name + " (Instance)";
					}
					materialValue = own;
					materialOwnerId = GetInstanceID();
				}
				return materialValue;
			}
			set
			{
				materialValue = value;
				materialOwnerId = GetInstanceID();
			}
		}

		// Shown, and its position in front of the main camera within the screen.
		public bool isVisible
		{
			get
			{
				if (!enabledValue || gameObject == null || !gameObject.activeInHierarchy)
				{
					return false;
				}
				Camera camera = Camera.main;
				if (camera == null)
				{
					return false;
				}
				Vector3 point = camera.WorldToScreenPoint(transform.position);
				return point.z > 0f && point.x >= 0f && point.x <= Screen.width && point.y >= 0f && point.y <= Screen.height;
			}
		}
	}
}
