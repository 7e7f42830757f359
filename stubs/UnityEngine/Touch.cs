// Stand-in for the Unity engine (not available here): UnityEngine.Touch, one finger on the screen (added by the host, see EngineHost.Touch).
namespace UnityEngine
{
	public struct Touch
	{
		private int m_FingerId;
		private Vector2 m_Position;
		private Vector2 m_PositionDelta;
		private TouchPhase m_Phase;

		internal Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			m_FingerId = fingerId;
			m_Position = position;
			m_PositionDelta = deltaPosition;
			m_Phase = phase;
		}

		public int fingerId
		{
			get { return m_FingerId; }
		}

		public Vector2 position
		{
			get { return m_Position; }
		}

		public Vector2 deltaPosition
		{
			get { return m_PositionDelta; }
		}

		public float deltaTime
		{
			get { return Time.unscaledDeltaTime; }
		}

		public int tapCount
		{
			get { return 1; }
		}

		public TouchPhase phase
		{
			get { return m_Phase; }
		}
	}
}
