namespace Assets.Scripts.World.Players.Rewards
{
	/// <summary>
	/// Shooting down a pilot of a higher rank.
	/// </summary>
	public class StrongerOpponentReward : RewardBase
	{
		protected override string Kind
		{
			get { return "StrongerOpponent"; }
		}

		public override int Money
		{
			get { return 1500; }
		}
	}
}
