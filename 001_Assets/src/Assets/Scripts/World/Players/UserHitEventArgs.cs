using System;

namespace Assets.Scripts.World.Players
{
	/// <summary>
	/// PlayersRating.UserHit: Helicopter shot down OpponentHelicopter.
	/// </summary>
	public class UserHitEventArgs : EventArgs
	{
		public Helicopter Helicopter { get; set; }

		public Helicopter OpponentHelicopter { get; set; }
	}
}
