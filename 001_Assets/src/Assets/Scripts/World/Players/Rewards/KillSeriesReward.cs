namespace Assets.Scripts.World.Players.Rewards
{
	/// <summary>
	/// Three kills in a row without being shot down.
	/// </summary>
	public class KillSeriesReward : RewardBase
	{
		protected override string Kind
		{
			get { return "KillSeries"; }
		}

		public override int Money
		{
			get { return 3000; }
		}
	}
}
