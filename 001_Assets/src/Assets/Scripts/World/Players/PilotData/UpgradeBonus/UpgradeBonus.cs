namespace Assets.Scripts.World.Players.PilotData.UpgradeBonus
{
	/// <summary>
	/// The boosts: time-limited bonuses bought for gold or given as prizes. The hangar draws them by
	/// the values 0 to 5.
	/// </summary>
	public enum UpgradeBonus
	{
		Xp = 0,
		Repair = 1,
		Shield = 2,
		Gesture = 3,
		Silver = 4,
		Radar = 5
	}
}
