/// <summary>
/// The tally of the own pilot's round that the round rewards are judged on: kills of other pilots
/// (bots are not counted here), deaths and damage taken. PlayersRating starts it with the round and
/// feeds it; MineHelicopterRoundRewards reads it when the round ends.
/// </summary>
public static class RoundRewards
{
	private static int ownRank;
	private static int? lastKillerPlayerId;
	private static int killsInRow;

	/// <summary>
	/// The own helicopter's full hit points.
	/// </summary>
	public static int MaxHitPoints { get; private set; }

	public static int DamageTaken { get; private set; }

	public static int Deaths { get; private set; }

	/// <summary>
	/// The most kills made in a row without being shot down in between.
	/// </summary>
	public static int BestKillSeries { get; private set; }

	/// <summary>
	/// Kills of the pilot who led the round at that moment.
	/// </summary>
	public static int LeaderKills { get; private set; }

	/// <summary>
	/// Kills of the pilot who had last shot the own helicopter down.
	/// </summary>
	public static int RevengeKills { get; private set; }

	/// <summary>
	/// Kills of pilots of a higher rank than the own.
	/// </summary>
	public static int StrongerOpponentKills { get; private set; }

	/// <summary>
	/// Starts a new round's tally for a pilot of this rank flying a helicopter with these hit points.
	/// </summary>
	public static void Init(int rank, int maxHitPoints)
	{
		ownRank = rank;
		MaxHitPoints = maxHitPoints;
		lastKillerPlayerId = null;
		killsInRow = 0;
		DamageTaken = 0;
		Deaths = 0;
		BestKillSeries = 0;
		LeaderKills = 0;
		RevengeKills = 0;
		StrongerOpponentKills = 0;
	}

	public static void AddDamage(int damage)
	{
		DamageTaken += damage;
	}

	/// <summary>
	/// The own helicopter went down, shot down by the player (null for a crash).
	/// </summary>
	public static void AddDeath(int? killerPlayerId)
	{
		Deaths++;
		killsInRow = 0;
		lastKillerPlayerId = killerPlayerId;
	}

	/// <summary>
	/// The own helicopter shot down another pilot (isLeader: the one leading the round).
	/// </summary>
	public static void AddKill(bool isLeader, int opponentPlayerId, int opponentRank)
	{
		killsInRow++;
		if (killsInRow > BestKillSeries)
		{
			BestKillSeries = killsInRow;
		}

		if (isLeader)
		{
			LeaderKills++;
		}

		if (lastKillerPlayerId.HasValue && lastKillerPlayerId.Value == opponentPlayerId)
		{
			RevengeKills++;
			lastKillerPlayerId = null;
		}

		if (opponentRank > ownRank)
		{
			StrongerOpponentKills++;
		}
	}
}
