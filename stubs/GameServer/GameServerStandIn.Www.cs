// Stand-in for the game's web server (not available here): connects the engine stand-in's WWW to it, so the game's own WWW requests to its hosts are answered here.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public static partial class GameServerStandIn
{
	/// <summary>
	/// The game names its server hosts with the reserved .example domain (tournament-service.example,
	/// game-settings.example, userservice.example, photon.example, server.example): those are this
	/// stand-in. Other hosts (Facebook's, say) get no answer.
	/// </summary>
	private const string GameHostSuffix = ".example";

	/// <summary>
	/// Runs when the stand-ins' assembly is loaded, before the game makes any request.
	/// </summary>
	[ModuleInitializer]
	internal static void ConnectWww()
	{
		WWW.Responder = AnswerWww;
	}

	/// <summary>
	/// A failed request gets no answer (WWW then reports an error).
	/// </summary>
	private static byte[] AnswerWww(string url, byte[] postData)
	{
		Uri uri;
		if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.Host.EndsWith(GameHostSuffix, StringComparison.OrdinalIgnoreCase))
			return null;
		string error;
		return AnswerBytes(url, postData, out error);
	}
}
