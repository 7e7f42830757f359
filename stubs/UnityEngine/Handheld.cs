// Stand-in for the Unity engine (not available here): UnityEngine.Handheld, phone features: nothing vibrates.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate()
		{
		}
	}
}
