using System.Collections.Generic;

namespace Assets.Scripts.World.Players.Rewards
{
	/// <summary>
	/// Pays round rewards and keeps them until the round result screen has taken them to show.
	/// </summary>
	public static class RewardHelper
	{
		private static readonly List<RewardBase> rewardsToShow = new List<RewardBase>();

		/// <summary>
		/// The rewards paid since the round result screen last took them.
		/// </summary>
		public static List<RewardBase> RewardsToShow
		{
			get { return rewardsToShow; }
		}

		/// <summary>
		/// Pays the reward and keeps it to be shown.
		/// </summary>
		public static void GiveReward(RewardBase reward)
		{
			reward.Give();
			rewardsToShow.Add(reward);
		}

		public static void ClearRewardsToShow()
		{
			rewardsToShow.Clear();
		}
	}
}
