// Stand-in for the game's web request queue (Plugins.GameCenter.Web, not available here): every request goes to the game server's stand-in (GameServerStandIn) and is answered at once; nothing reaches a network.
using System;

namespace Plugins.GameCenter.Web
{
	/// <summary>
	/// One finished request, handed to the callback as its sender.
	/// </summary>
	public class WwwRequest
	{
		public WwwRequest(string url, string error)
		{
			Url = url;
			Error = error;
		}

		public string Url { get; private set; }

		public string Error { get; private set; }

		public bool HasError
		{
			get { return !string.IsNullOrEmpty(Error); }
		}
	}

	public static class WebRequestManager
	{
		/// <summary>
		/// A GET request. The callback receives the answer text (empty when the request failed).
		/// </summary>
		public static void AddWebRequest(string url, int timeoutSec, Action<WwwRequest, string> callback)
		{
			Send(url, null, callback);
		}

		/// <summary>
		/// A POST request with postData as its body. The callers always pass true as the last
		/// argument; its meaning does not show from them and the stand-in does not use it, nor the
		/// timeout (the answer comes at once).
		/// </summary>
		public static void AddWebRequest(string url, string postData, int timeoutSec, Action<WwwRequest, string> callback, bool flag)
		{
			Send(url, postData ?? string.Empty, callback);
		}

		private static void Send(string url, string postData, Action<WwwRequest, string> callback)
		{
			string error;
			string answer = GameServerStandIn.Answer(url, postData, out error);
			if (callback != null)
				callback(new WwwRequest(url, error), answer);
		}
	}
}
