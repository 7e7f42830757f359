namespace Irrelevant.Assets.Scripts.Utils
{
	/// <summary>
	/// Counts time towards an interval. Tick adds the time passed and answers whether the
	/// interval is over; it stays over until ResetTimer starts a new count. A new timer is due at
	/// once (so a weapon fires on the first press); reset it to make it wait a whole interval.
	/// </summary>
	public class ActionTimer
	{
		private readonly float interval;
		private float elapsed;

		public ActionTimer(float interval)
		{
			this.interval = interval;
			elapsed = interval;
		}

		public float Interval
		{
			get { return interval; }
		}

		public bool Tick(float deltaTime)
		{
			elapsed += deltaTime;
			return elapsed >= interval;
		}

		public void ResetTimer()
		{
			elapsed = 0;
		}
	}
}
