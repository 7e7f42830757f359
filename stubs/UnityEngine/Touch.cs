// Stand-in for the Unity engine (not available here): UnityEngine.Touch, one finger on the screen (added by the host, see EngineHost.Drag).
namespace UnityEngine
{
	public struct Touch
	{
		private Vector2 m_Position;
		private Vector2 m_PositionDelta;
		private TouchPhase m_Phase;

		internal Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			m_Position = position;
			m_PositionDelta = deltaPosition;
			m_Phase = phase;
		}

		public Vector2 position
		{
			get { return m_Position; }
		}

		// The movement since the last frame.
		public Vector2 deltaPosition
		{
			get { return m_PositionDelta; }
		}

		public TouchPhase phase
		{
			get { return m_Phase; }
		}
	}
}
