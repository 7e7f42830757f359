// Stand-in for the Unity engine (not available here): UnityEngine.Touch, one finger on the screen (added by the host, see EngineHost.AddTouch).
namespace UnityEngine
{
	public struct Touch
	{
		private Vector2 m_Position;
		private TouchPhase m_Phase;

		internal Touch(Vector2 position, TouchPhase phase)
		{
			m_Position = position;
			m_Phase = phase;
		}

		public Vector2 position
		{
			get { return m_Position; }
		}

		// The host's touches carry no movement since the last frame.
		public Vector2 deltaPosition
		{
			get { return Vector2.zero; }
		}

		public TouchPhase phase
		{
			get { return m_Phase; }
		}
	}
}
