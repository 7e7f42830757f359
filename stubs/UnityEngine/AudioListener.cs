// Stand-in for the Unity engine (not available here): UnityEngine.AudioListener, the ears of the scene (nothing is heard).
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
	}
}
