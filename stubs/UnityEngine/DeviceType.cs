// Stand-in for the Unity engine (not available here): UnityEngine.DeviceType, the kind of device (see SystemInfo).
namespace UnityEngine
{
	public enum DeviceType
	{
		Unknown = 0,
		Handheld = 1,
		Console = 2,
		Desktop = 3
	}
}
