// Stand-in for the Unity engine (not available here): UnityEngine.ParticleSystemSimulationSpace, where particles move.
namespace UnityEngine
{
	public enum ParticleSystemSimulationSpace
	{
		Local = 0,
		World = 1
	}
}
