namespace Assets.Scripts.World.Players.Rewards
{
	/// <summary>
	/// A round with at least one kill, no death (shot down or crashed) and more than half of the hit points kept.
	/// </summary>
	public class SurvivorReward : RewardBase
	{
		protected override string Kind
		{
			get { return "Survivor"; }
		}

		public override int Money
		{
			get { return 2500; }
		}
	}
}
