// Stand-in for the analytics plugin (not available here): each event is logged, nothing is sent.
using UnityEngine;

namespace Assets.Plugins.Analytics
{
	public static class Analytics
	{
		public static void LogEvent(string category, string action, string label, long value = 0)
		{
			Debug.Log(string.Format("Analytics event: {0} / {1} / {2} / {3}", category, action, label, value));
		}
	}
}
