namespace Assets.Scripts.World.Players.Rewards
{
	/// <summary>
	/// Shooting down the pilot who last shot you down.
	/// </summary>
	public class RevengeReward : RewardBase
	{
		protected override string Kind
		{
			get { return "Revenge"; }
		}

		public override int Money
		{
			get { return 1000; }
		}
	}
}
