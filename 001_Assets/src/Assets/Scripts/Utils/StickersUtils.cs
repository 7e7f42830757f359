using System.Collections.Generic;
using System.Linq;
using GameCenterUtils.Models;
using UnityEngine;

namespace Assets.Scripts.Utils
{
	/// <summary>
	/// The stickers the game server offers, with their textures made from the image bytes: a small
	/// preview for the hangar's list and the full image that goes on the helicopter.
	/// </summary>
	public static class StickersUtils
	{
		private static readonly List<Sticker> stickers = new List<Sticker>();
		private static readonly Dictionary<int, Texture> previews = new Dictionary<int, Texture>();
		private static readonly Dictionary<int, Texture> images = new Dictionary<int, Texture>();

		public static int StickersCount
		{
			get { return stickers.Count; }
		}

		/// <summary>
		/// Replaces the list with what the server sent (NetworkManager.DoCheckStickers).
		/// </summary>
		public static void SetStickers(IEnumerable<Sticker> newStickers)
		{
			stickers.Clear();
			previews.Clear();
			images.Clear();
			stickers.AddRange(newStickers.Where(sticker => sticker != null && string.IsNullOrEmpty(sticker.Error)).OrderBy(sticker => sticker.OrderNumber));
		}

		/// <summary>
		/// Each sticker's id (as text) with its preview texture, in the server's order; the texture
		/// is null when the sticker has no preview image.
		/// </summary>
		public static IEnumerable<KeyValuePair<string, Texture>> GetStickersBytesesPrev()
		{
			var result = new List<KeyValuePair<string, Texture>>();
			foreach (Sticker sticker in stickers)
			{
				result.Add(new KeyValuePair<string, Texture>(sticker.Id.ToString(), GetTexture(previews, sticker, sticker.PreviewBase64, sticker.Preview)));
			}

			return result;
		}

		public static string GetNameById(int stickerId)
		{
			Sticker sticker = Find(stickerId);
			return sticker != null && sticker.Name != null ? sticker.Name : string.Empty;
		}

		/// <summary>
		/// The full sticker image, or null when the sticker is unknown or has no image.
		/// </summary>
		public static Texture GetStickerById(int stickerId)
		{
			Sticker sticker = Find(stickerId);
			return sticker != null ? GetTexture(images, sticker, sticker.ContextBase64, sticker.Context) : null;
		}

		private static Sticker Find(int stickerId)
		{
			return stickers.FirstOrDefault(sticker => sticker.Id == stickerId);
		}

		/// <summary>
		/// The image is taken from the Base64 form when the server filled it, else from the raw
		/// form; the texture is made once and kept.
		/// </summary>
		private static Texture GetTexture(Dictionary<int, Texture> cache, Sticker sticker, byte[] base64Bytes, byte[] rawBytes)
		{
			Texture texture;
			if (cache.TryGetValue(sticker.Id, out texture))
			{
				return texture;
			}

			byte[] bytes = base64Bytes.Length > 0 ? base64Bytes : rawBytes;
			if (bytes.Length > 0)
			{
				var texture2D = new Texture2D(2, 2);
				texture2D.name = "Sticker" + sticker.Id;
				texture2D.LoadImage(bytes);
				texture = texture2D;
			}

			cache.Add(sticker.Id, texture);
			return texture;
		}
	}
}
