using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;

/// <summary>
/// Rank thresholds and what a rank allows: the experience each rank starts at, its name, the gold
/// paid on reaching it, and which helicopters it may fly.
/// </summary>
public static class RankHelper
{
	/// <summary>
	/// The experience each rank starts at, indexed by the rank's number.
	/// </summary>
	private static readonly int[] MinExperience =
	{
		0, 20000, 60000, 150000, 300000, 550000, 900000, 1400000,
		2100000, 3000000, 4200000, 5800000, 8000000, 11000000, 15000000
	};

	/// <summary>
	/// The gold paid once when the rank is reached, indexed by the rank's number.
	/// </summary>
	private static readonly int[] GoldReward =
	{
		0, 5, 10, 15, 20, 30, 40, 50, 60, 80, 100, 120, 150, 200, 300
	};

	/// <summary>
	/// Plain names: there is no text key for ranks.
	/// </summary>
	private static readonly string[] Names =
	{
		"Private", "Corporal", "Sergeant", "Staff Sergeant", "Sergeant Major", "Lieutenant", "First Lieutenant", "Captain",
		"Major", "Lieutenant Colonel", "Colonel", "Brigadier General", "Major General", "Lieutenant General", "General"
	};

	public static Rank MinRankForUsingGameCenter
	{
		get { return Rank.Corporal; }
	}

	public static Rank MinRankForCreatingPersonalServers
	{
		get { return Rank.Sergeant; }
	}

	public static int GetMinExperienceForRank(Rank rank)
	{
		return MinExperience[(int)rank];
	}

	/// <summary>
	/// The highest rank whose threshold the experience reaches; a negative experience gives the
	/// lowest rank.
	/// </summary>
	public static Rank GetRankByExperience(int experience)
	{
		int rank = 0;
		for (int i = 1; i < MinExperience.Length; i++)
		{
			if (experience >= MinExperience[i])
			{
				rank = i;
			}
		}

		return (Rank)rank;
	}

	public static string GetRankString(Rank rank)
	{
		return Names[(int)rank];
	}

	public static int GetGoldRewardForRank(Rank rank)
	{
		return GoldReward[(int)rank];
	}

	public static Rank GetMinRankForHelicopter(HelicopterModelType helicopterModelType)
	{
		return HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).MinRank;
	}

	public static bool CanThatRankHaveHelicopter(Rank rank, HelicopterModelType helicopterModelType)
	{
		return rank >= GetMinRankForHelicopter(helicopterModelType);
	}

	/// <summary>
	/// Stronger models earn more experience per round; the difference between two models' values
	/// also weighs a hit (PlayersRating).
	/// </summary>
	public static float GetHelicopterExperienceMultiplier(HelicopterModelType helicopterModelType)
	{
		return HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).ExperienceMultiplier;
	}

	/// <summary>
	/// The silver earned per point of round experience.
	/// </summary>
	public static float GetHelicopterMoneyMultiplier(HelicopterModelType helicopterModelType)
	{
		return HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).MoneyMultiplier;
	}
}
