// Stand-in for the Unity engine (not available here): UnityEngine.SendMessageOptions, whether a message must find a receiver.
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
