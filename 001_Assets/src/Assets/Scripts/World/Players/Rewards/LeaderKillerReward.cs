namespace Assets.Scripts.World.Players.Rewards
{
	/// <summary>
	/// Shooting down the pilot who led the round.
	/// </summary>
	public class LeaderKillerReward : RewardBase
	{
		protected override string Kind
		{
			get { return "LeaderKiller"; }
		}

		public override int Money
		{
			get { return 2000; }
		}
	}
}
