// Stand-in for the Unity engine (not available here): UnityEngine.LayerMask, a bit mask of layers with Unity's built-in layer names.
namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers; the game names no others.
		private static readonly string[] builtInLayers = new string[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		private int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < builtInLayers.Length; i++)
			{
				if (builtInLayers[i] != null && builtInLayers[i] == layerName)
				{
					return i;
				}
			}
			return -1;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask = new LayerMask();
			mask.m_Mask = intVal;
			return mask;
		}
	}
}
