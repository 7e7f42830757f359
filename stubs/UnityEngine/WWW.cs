// Stand-in for the Unity engine (not available here): UnityEngine.WWW, a download. There is no network: an http(s) request
// is answered by Responder (the game web-server stand-in sets it) or fails with "no network"; file:// URLs read the local
// file. The answer is ready (isDone) from the frame after the request, as after one frame's wait in a coroutine.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		public const string NoNetworkError = "no network";

		// (url, posted data or null) -> the response bytes, or null when it does not answer that URL.
		public static Func<string, byte[], byte[]> Responder;

		private int requestFrame;
		private byte[] responseBytes;
		private string responseError;

		public WWW(string url) : this(url, (byte[])null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data)
		{
		}

		public WWW(string url, byte[] postData)
		{
			this.url = url;
			requestFrame = Time.frameCount;
			Request(postData);
		}

		public string url { get; private set; }

		public bool isDone
		{
			get { return Time.frameCount > requestFrame; }
		}

		public float progress
		{
			get { return isDone ? 1f : 0f; }
		}

		public string error
		{
			get { return isDone ? responseError : null; }
		}

		public byte[] bytes
		{
			get
			{
				if (!isDone || responseBytes == null)
				{
					return new byte[0];
				}
				return responseBytes;
			}
		}

		public string text
		{
			get
			{
				if (!isDone || responseBytes == null)
				{
					return "";
				}
				return Encoding.UTF8.GetString(responseBytes);
			}
		}

		// A new texture of the answer (its size read from a PNG), 64x64 when the answer holds no image.
		public Texture2D texture
		{
			get
			{
				Texture2D result = new Texture2D(64, 64);
				LoadImageIntoTexture(result);
				return result;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			byte[] data = bytes;
			if (tex != null && data.Length > 0)
			{
				tex.LoadImage(data);
			}
		}

		public void Dispose()
		{
		}

		private void Request(byte[] postData)
		{
			string address = url ?? "";
			if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string path = Uri.UnescapeDataString(address.Substring("file://".Length));
				if (File.Exists(path))
				{
					responseBytes = File.ReadAllBytes(path);
				}
				else
				{
					responseError = "Couldn't open file " + path;
				}
				return;
			}
			if (address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || address.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				responseBytes = Responder == null ? null : Responder(address, postData);
				if (responseBytes == null)
				{
					responseError = NoNetworkError;
				}
				return;
			}
			responseError = "unsupported URL";
		}
	}
}
