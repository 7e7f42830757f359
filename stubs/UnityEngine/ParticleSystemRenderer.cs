// Stand-in for the Unity engine (not available here): UnityEngine.ParticleSystemRenderer, the renderer of a particle system.
namespace UnityEngine
{
	public class ParticleSystemRenderer : Renderer
	{
	}
}
