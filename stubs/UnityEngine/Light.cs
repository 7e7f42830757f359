// Stand-in for the Unity engine (not available here): UnityEngine.Light, a light that keeps its settings (nothing is lit).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Light : Behaviour
	{
		public Light()
		{
			type = LightType.Point;
			color = Color.white;
			intensity = 1f;
			range = 10f;
			spotAngle = 30f;
			cullingMask = -1;
		}

		public LightType type { get; set; }

		public Color color { get; set; }

		public float intensity { get; set; }

		public float range { get; set; }

		public float spotAngle { get; set; }

		public int cullingMask { get; set; }

		// The scene's lights of that type whose culling mask takes in that layer.
		public static Light[] GetLights(LightType type, int layer)
		{
			Light[] all = FindObjectsOfType<Light>();
			List<Light> found = new List<Light>();
			for (int i = 0; i < all.Length; i++)
			{
				if (all[i].type == type && (all[i].cullingMask & (1 << layer)) != 0)
				{
					found.Add(all[i]);
				}
			}
			return found.ToArray();
		}
	}
}
