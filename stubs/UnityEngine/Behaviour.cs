// Stand-in for the Unity engine (not available here): UnityEngine.Behaviour, a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		private bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value)
				{
					return;
				}
				enabledValue = value;
				RefreshState();
			}
		}

		internal void SetEnabledQuietly(bool value)
		{
			enabledValue = value;
		}
	}
}
