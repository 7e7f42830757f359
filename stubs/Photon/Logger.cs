// Stand-in for Photon's logging helper (Photon.Utils.Log, not available here): writes to the engine's log.
using UnityEngine;

namespace Photon.Utils.Log
{
	public static class Logger
	{
		public static void lol(object message)
		{
			Debug.Log(message);
		}
	}
}
