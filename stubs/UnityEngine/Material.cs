// Stand-in for the Unity engine (not available here): UnityEngine.Material, a shader and its named properties (kept, not rendered).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private Dictionary<string, Color> colors = new Dictionary<string, Color>();
		private Dictionary<string, float> floats = new Dictionary<string, float>();
		private Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		private Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();
		private Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();

		public Material(Material source)
		{
			name = source.name;
			renderQueue = source.renderQueue;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			vectors = new Dictionary<string, Vector4>(source.vectors);
			textures = new Dictionary<string, Texture>(source.textures);
			textureOffsets = new Dictionary<string, Vector2>(source.textureOffsets);
			textureScales = new Dictionary<string, Vector2>(source.textureScales);
		}

		// A blank material (used for placeholders loaded from Resources).
		public Material()
		{
		}

		public int renderQueue { get; set; }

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

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get { return GetTextureScale("_MainTex"); }
			set { SetTextureScale("_MainTex", value); }
		}

		public bool HasProperty(string propertyName)
		{
			return colors.ContainsKey(propertyName) || floats.ContainsKey(propertyName) || vectors.ContainsKey(propertyName) || textures.ContainsKey(propertyName);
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

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			float value;
			floats.TryGetValue(propertyName, out value);
			return value;
		}

		public void SetVector(string propertyName, Vector4 vector)
		{
			vectors[propertyName] = vector;
		}

		public Vector4 GetVector(string propertyName)
		{
			Vector4 vector;
			vectors.TryGetValue(propertyName, out vector);
			return vector;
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

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			textureOffsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 offset;
			textureOffsets.TryGetValue(propertyName, out offset);
			return offset;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			textureScales[propertyName] = scale;
		}

		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 scale;
			if (textureScales.TryGetValue(propertyName, out scale))
			{
				return scale;
			}
			return Vector2.one;
		}
	}
}
