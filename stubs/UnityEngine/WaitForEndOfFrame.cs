// Stand-in for the Unity engine (not available here): UnityEngine.WaitForEndOfFrame, a coroutine goes on after this frame's OnGUI pass.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
