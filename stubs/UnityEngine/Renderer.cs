// Stand-in for the Unity engine (not available here): UnityEngine.Renderer, what makes an object visible; it keeps its
// materials and settings (nothing is drawn). isVisible: its position is within the main camera's view.
namespace UnityEngine
{
	public class Renderer : Component
	{
		private bool enabledValue = true;
		private Material[] materialList = new Material[0];
		// The instance id of the renderer that made materialList its own copies (Unity copies on first use of material/materials).
		private int materialsOwnerId;

		public Renderer()
		{
			castShadows = true;
			receiveShadows = true;
		}

		public bool enabled
		{
			get { return enabledValue; }
			set { enabledValue = value; }
		}

		public bool castShadows { get; set; }

		public bool receiveShadows { get; set; }

		public Material sharedMaterial
		{
			get { return materialList.Length == 0 ? null : materialList[0]; }
			set
			{
				if (materialList.Length == 0)
				{
					materialList = new Material[1];
				}
				else
				{
					materialList = (Material[])materialList.Clone();
				}
				materialList[0] = value;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])materialList.Clone(); }
			set { materialList = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		// This renderer's own copy of its first material (made on first use, as Unity does).
		public Material material
		{
			get
			{
				MakeMaterialsOwn();
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				materialsOwnerId = GetInstanceID();
			}
		}

		public Material[] materials
		{
			get
			{
				MakeMaterialsOwn();
				return (Material[])materialList.Clone();
			}
			set
			{
				sharedMaterials = value;
				materialsOwnerId = GetInstanceID();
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

		private void MakeMaterialsOwn()
		{
			if (materialsOwnerId == GetInstanceID())
			{
				return;
			}
			Material[] own = new Material[materialList.Length];
			for (int i = 0; i < materialList.Length; i++)
			{
				if (materialList[i] != null)
				{
					own[i] = new Material(materialList[i]);
					own[i].name = materialList[i].name + " (Instance)";
				}
			}
			if (own.Length == 0)
			{
				own = new Material[] { new Material() };
			}
			materialList = own;
			materialsOwnerId = GetInstanceID();
		}
	}
}
