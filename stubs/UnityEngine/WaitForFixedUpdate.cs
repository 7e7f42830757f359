// Stand-in for the Unity engine (not available here): UnityEngine.WaitForFixedUpdate, a coroutine goes on after the next FixedUpdate.
namespace UnityEngine
{
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}
}
