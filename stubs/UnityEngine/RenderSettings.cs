// Stand-in for the Unity engine (not available here): UnityEngine.RenderSettings, the scene's render settings (kept).
namespace UnityEngine
{
	public static class RenderSettings
	{
		private static Color ambient = new Color(0.2f, 0.2f, 0.2f, 1f);

		public static Color ambientLight
		{
			get { return ambient; }
			set { ambient = value; }
		}
	}
}
