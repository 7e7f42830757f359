// Stand-in for the Unity engine (not available here): UnityEngine.Texture2D, a texture's size (no pixels are kept;
// nothing is drawn); LoadImage takes the size from a PNG header.
using System;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			SetSize(width, height);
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
			return true;
		}

		private void SetSize(int width, int height)
		{
			this.width = Math.Max(1, width);
			this.height = Math.Max(1, height);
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
	}
}
