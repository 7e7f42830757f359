// Stand-in for the Unity engine (not available here): UnityEngine.YieldInstruction, the base of what a coroutine may yield.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
