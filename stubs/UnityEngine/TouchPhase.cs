// Stand-in for the Unity engine (not available here): UnityEngine.TouchPhase, the stage of a touch.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}
}
