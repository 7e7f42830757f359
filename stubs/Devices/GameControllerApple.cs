// Stand-in for the Apple game-controller (MFi) plugin (not available here): no controller is connected,
// so no axis moves and no button is down.
namespace Assets.Scripts.Utils
{
	public static class GameControllerApple
	{
		public static bool IsConnected
		{
			get { return false; }
		}

		public static float AxisX
		{
			get { return 0f; }
		}

		public static float AxisY
		{
			get { return 0f; }
		}

		public static bool IsButtonX
		{
			get { return false; }
		}

		public static bool IsButtonXUp
		{
			get { return false; }
		}

		public static bool IsButtonY
		{
			get { return false; }
		}

		public static bool IsPause
		{
			get { return false; }
		}
	}
}
