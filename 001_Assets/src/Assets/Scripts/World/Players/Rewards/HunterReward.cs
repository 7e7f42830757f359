namespace Assets.Scripts.World.Players.Rewards
{
	/// <summary>
	/// Five kills in one round, bots included.
	/// </summary>
	public class HunterReward : RewardBase
	{
		protected override string Kind
		{
			get { return "Hunter"; }
		}

		public override int Money
		{
			get { return 4000; }
		}
	}
}
