// Stand-in for the Unity engine (not available here): UnityEngine.Texture2D, a texture whose pixels are kept in memory
// (nothing is drawn); LoadImage takes the size from a PNG header and EncodeToPNG writes a real PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		// A new texture's pixels, as Unity's (a light grey).
		private static readonly Color BlankColor = new Color(0.804f, 0.804f, 0.804f, 0.804f);
		private static uint[] crcTable;

		private int pixelWidth;
		private int pixelHeight;
		private Color[] pixels;
		// The bytes given to LoadImage while the pixels are not changed since (EncodeToPNG hands them back if they are a PNG).
		private byte[] loadedImage;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.format = format;
			mipmapCount = mipmap ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(width, height)), 2)) : 1;
			SetSize(width, height);
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap)
		{
		}

		public override int width
		{
			get { return pixelWidth; }
			set { throw new Exception("not implemented"); }
		}

		public override int height
		{
			get { return pixelHeight; }
			set { throw new Exception("not implemented"); }
		}

		public TextureFormat format { get; private set; }

		public int mipmapCount { get; private set; }

		public Color GetPixel(int x, int y)
		{
			return pixels[Index(x, y)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels[Index(x, y)] = color;
			loadedImage = null;
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++)
			{
				for (int column = 0; column < blockWidth; column++)
				{
					block[row * blockWidth + column] = pixels[Index(x + column, y + row)];
				}
			}
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			SetPixels(0, 0, pixelWidth, pixelHeight, colors);
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors == null || colors.Length < blockWidth * blockHeight)
			{
				throw new ArgumentException("Array size must be at least width*height");
			}
			for (int row = 0; row < blockHeight; row++)
			{
				for (int column = 0; column < blockWidth; column++)
				{
					pixels[Index(x + column, y + row)] = colors[row * blockWidth + column];
				}
			}
			loadedImage = null;
		}

		public Color32[] GetPixels32()
		{
			Color32[] result = new Color32[pixels.Length];
			for (int i = 0; i < pixels.Length; i++)
			{
				result[i] = pixels[i];
			}
			return result;
		}

		public void SetPixels32(Color32[] colors)
		{
			if (colors == null || colors.Length < pixels.Length)
			{
				throw new ArgumentException("Array size must be at least width*height");
			}
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = colors[i];
			}
			loadedImage = null;
		}

		// Uploads to the graphics card in Unity: nothing to do here.
		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps)
		{
		}

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
		}

		public bool Resize(int width, int height)
		{
			SetSize(width, height);
			return true;
		}

		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
		{
			this.format = format;
			SetSize(width, height);
			return true;
		}

		// The image is not decoded: a PNG gives its size (from its header), any other image keeps the current size.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0)
			{
				return false;
			}
			int imageWidth;
			int imageHeight;
			if (ReadPngSize(data, out imageWidth, out imageHeight))
			{
				SetSize(imageWidth, imageHeight);
			}
			else
			{
				SetSize(pixelWidth, pixelHeight);
			}
			format = TextureFormat.ARGB32;
			loadedImage = (byte[])data.Clone();
			return true;
		}

		public byte[] EncodeToPNG()
		{
			int imageWidth;
			int imageHeight;
			if (loadedImage != null && ReadPngSize(loadedImage, out imageWidth, out imageHeight))
			{
				return (byte[])loadedImage.Clone();
			}
			return BuildPng();
		}

		private void SetSize(int width, int height)
		{
			pixelWidth = Math.Max(1, width);
			pixelHeight = Math.Max(1, height);
			pixels = new Color[pixelWidth * pixelHeight];
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = BlankColor;
			}
			loadedImage = null;
		}

		private int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Repeat)
			{
				x = ((x % pixelWidth) + pixelWidth) % pixelWidth;
				y = ((y % pixelHeight) + pixelHeight) % pixelHeight;
			}
			else
			{
				x = Mathf.Clamp(x, 0, pixelWidth - 1);
				y = Mathf.Clamp(y, 0, pixelHeight - 1);
			}
			return y * pixelWidth + x;
		}

		private static bool ReadPngSize(byte[] data, out int imageWidth, out int imageHeight)
		{
			imageWidth = 0;
			imageHeight = 0;
			byte[] signature = new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data.Length < 24)
			{
				return false;
			}
			for (int i = 0; i < signature.Length; i++)
			{
				if (data[i] != signature[i])
				{
					return false;
				}
			}
			imageWidth = ReadBigEndian(data, 16);
			imageHeight = ReadBigEndian(data, 20);
			return imageWidth > 0 && imageHeight > 0;
		}

		private static int ReadBigEndian(byte[] data, int offset)
		{
			return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
		}

		// An 8-bit RGBA PNG of the pixels (PNG rows go top down; Unity's row 0 is the bottom one).
		private byte[] BuildPng()
		{
			byte[] header = new byte[13];
			WriteBigEndian(header, 0, pixelWidth);
			WriteBigEndian(header, 4, pixelHeight);
			header[8] = 8;
			header[9] = 6;
			byte[] raw = new byte[(pixelWidth * 4 + 1) * pixelHeight];
			int position = 0;
			for (int y = pixelHeight - 1; y >= 0; y--)
			{
				raw[position++] = 0;
				for (int x = 0; x < pixelWidth; x++)
				{
					Color32 c = pixels[y * pixelWidth + x];
					raw[position++] = c.r;
					raw[position++] = c.g;
					raw[position++] = c.b;
					raw[position++] = c.a;
				}
			}
			MemoryStream compressed = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
			{
				zlib.Write(raw, 0, raw.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", compressed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void WriteChunk(MemoryStream png, string type, byte[] data)
		{
			byte[] length = new byte[4];
			WriteBigEndian(length, 0, data.Length);
			png.Write(length, 0, 4);
			byte[] typeAndData = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++)
			{
				typeAndData[i] = (byte)type[i];
			}
			Array.Copy(data, 0, typeAndData, 4, data.Length);
			png.Write(typeAndData, 0, typeAndData.Length);
			byte[] crc = new byte[4];
			WriteBigEndian(crc, 0, (int)Crc32(typeAndData));
			png.Write(crc, 0, 4);
		}

		private static void WriteBigEndian(byte[] data, int offset, int value)
		{
			data[offset] = (byte)(value >> 24);
			data[offset + 1] = (byte)(value >> 16);
			data[offset + 2] = (byte)(value >> 8);
			data[offset + 3] = (byte)value;
		}

		private static uint Crc32(byte[] data)
		{
			if (crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
					{
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					}
					table[n] = c;
				}
				crcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			for (int i = 0; i < data.Length; i++)
			{
				crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			}
			return crc ^ 0xFFFFFFFFu;
		}
	}
}
