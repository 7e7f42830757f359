// Stand-in for the Unity engine (not available here): UnityEngine.Texture, the base of textures (size and sampling settings).
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }

		public virtual int height { get; set; }

		public FilterMode filterMode { get; set; }

		public TextureWrapMode wrapMode { get; set; }

		public int anisoLevel { get; set; }

		public float mipMapBias { get; set; }
	}
}
