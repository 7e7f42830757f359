using Assets.Scripts.World.Players.Rewards;

/// <summary>
/// The own helicopter's rewards for one regular round: it counts every helicopter the own one shoots
/// down (bots included) and, when the round ends, pays the rewards earned from that count and from
/// RoundRewards' tally.
/// </summary>
public class MineHelicopterRoundRewards
{
	private const int KillSeriesLength = 3;
	private const int HunterKills = 5;

	private int killedHelicopters;

	public void KillHelicopter(Helicopter helicopter)
	{
		killedHelicopters++;
	}

	/// <summary>
	/// Pays each reward earned in the round once (RewardHelper keeps them for the round result screen).
	/// </summary>
	public void CheckRewards()
	{
		if (RoundRewards.LeaderKills > 0)
		{
			RewardHelper.GiveReward(new RewardBase("LeaderKiller", 2000));
		}

		if (RoundRewards.RevengeKills > 0)
		{
			RewardHelper.GiveReward(new RewardBase("Revenge", 1000));
		}

		if (RoundRewards.BestKillSeries >= KillSeriesLength)
		{
			RewardHelper.GiveReward(new RewardBase("KillSeries", 3000));
		}

		if (RoundRewards.StrongerOpponentKills > 0)
		{
			RewardHelper.GiveReward(new RewardBase("StrongerOpponent", 1500));
		}

		if (killedHelicopters >= HunterKills)
		{
			RewardHelper.GiveReward(new RewardBase("Hunter", 4000));
		}

		if (killedHelicopters > 0 && RoundRewards.Deaths == 0 && RoundRewards.DamageTaken * 2 < RoundRewards.MaxHitPoints)
		{
			RewardHelper.GiveReward(new RewardBase("Survivor", 2500));
		}
	}
}
