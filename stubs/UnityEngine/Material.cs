// Stand-in for the Unity engine (not available here): UnityEngine.Material, its named properties (kept, not rendered).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private Dictionary<string, Color> colors = new Dictionary<string, Color>();
		private Dictionary<string, float> floats = new Dictionary<string, float>();
		private Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			vectors = new Dictionary<string, Vector4>(source.vectors);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		// A blank material (used for placeholders loaded from Resources).
		public Material()
		{
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}

		// Unity answers white for the main colour when it was never set.
		public Color GetColor(string propertyName)
		{
			Color color;
			if (colors.TryGetValue(propertyName, out color))
			{
				return color;
			}
			return propertyName == "_Color" ? Color.white : new Color(0f, 0f, 0f, 0f);
		}

		/// <summary>
		/// Floats and vectors are stored here, but this stub has no GetFloat or GetVector to read
		/// them back, unlike Unity's Material, which has both.
		/// </summary>
		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		public void SetVector(string propertyName, Vector4 vector)
		{
			vectors[propertyName] = vector;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture texture;
			textures.TryGetValue(propertyName, out texture);
			return texture;
		}
	}
}
