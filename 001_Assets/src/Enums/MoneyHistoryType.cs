namespace Enums
{
	/// <summary>
	/// The kind of a money movement written to the game server's money log (NetworkManager.LogMoney).
	/// The numbers are what the log stores, so they stay fixed.
	/// </summary>
	public enum MoneyHistoryType
	{
		Income = 0,
		FreeBonus = 1,
		Bonus = 2,
		BoostPurchase = 3,
		RealPurchased = 4,
		TournamentReward = 5,
		BattleRewardReceived = 6
	}
}
