// Stand-in for the Unity engine (not available here): UnityEngine.WWW, a download. There is no network: an http(s) request
// is answered by Responder (the game web-server stand-in sets it) or fails with "no network"; file:// URLs read the local
// file. The answer is ready (isDone) from the frame after the request, as after one frame's wait in a coroutine.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW
	{
		private const string NoNetworkError = "no network";

		// (url, posted data: always null, WWW here only gets) -> the response bytes, or null when it does not answer that URL.
		public static Func<string, byte[], byte[]> Responder;

		private int requestFrame;
		private byte[] responseBytes;
		private string responseError;

		public WWW(string url)
		{
			requestFrame = Time.frameCount;
			Request(url ?? "");
		}

		public bool isDone
		{
			get { return Time.frameCount > requestFrame; }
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

		private void Request(string address)
		{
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
				responseBytes = Responder == null ? null : Responder(address, null);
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
