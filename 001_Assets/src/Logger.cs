using UnityEngine;

/// <summary>
/// The game's debug trace. Global, so that the name wins over any imported Logger
/// (UnityEngine's, Photon's) in every file.
/// </summary>
public static class Logger
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}
}
