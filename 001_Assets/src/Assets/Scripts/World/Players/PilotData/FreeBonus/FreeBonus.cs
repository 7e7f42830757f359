namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
	/// <summary>
	/// The free bonuses, one per FreeBonusBase subclass. The name is the analytics label.
	/// </summary>
	public enum FreeBonus
	{
		Daily,
		DailyFlight,
		DailyOnlineFrags,
		ShareInSocialNetwork,
		Facebook,
		HdVersion,
		Crashes,
		NormalMissions,
		HardMissions,
		OnlineWins,
		OnlineFragsOnAT99,
		OnlineFragsOnX2
	}
}
