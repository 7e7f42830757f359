using System;

namespace Irrelevant.Assets.Scripts.Utils
{
	/// <summary>
	/// Calls an action every interval of the time given to Tick. The first call comes after the
	/// first delay: at the first Tick when none is given, so a polling timer starts at once; a
	/// timer made with a delay equal to the interval acts once that time has passed.
	/// </summary>
	public class ActionTimer<T>
	{
		private readonly Action<T> action;
		private readonly float interval;
		private float timeLeft;

		public ActionTimer(Action<T> action, float interval)
			: this(action, interval, 0f)
		{
		}

		public ActionTimer(Action<T> action, float interval, float firstDelay)
		{
			this.action = action;
			this.interval = interval;
			timeLeft = firstDelay;
		}

		public void Tick(T argument, float deltaTime)
		{
			timeLeft -= deltaTime;
			if (timeLeft > 0)
			{
				return;
			}

			timeLeft = interval;
			if (action != null)
			{
				action(argument);
			}
		}
	}
}
