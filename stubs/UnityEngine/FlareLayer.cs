// Stand-in for the Unity engine (not available here): UnityEngine.FlareLayer, a camera's lens-flare layer (added and removed by name; draws nothing).
namespace UnityEngine
{
	public sealed class FlareLayer : Behaviour
	{
	}
}
