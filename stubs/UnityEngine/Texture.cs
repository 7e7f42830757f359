// Stand-in for the Unity engine (not available here): UnityEngine.Texture, the base of textures (size and a sampling setting).
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; internal set; }

		public int height { get; internal set; }

		public float mipMapBias { get; set; }
	}
}
