using Assets.Scripts.World.Players.PilotData.UpgradeBonus;

/// <summary>
/// What the pilot's boosts do in flight: the Gesture boost charges the energy (for the dodge
/// moves) twice as fast; the Repair boost mends the helicopter while it flies.
/// </summary>
public static class HelicopterBoosts
{
	private const float GestureEnergyMultiplier = 2f;

	/// <summary>
	/// Hit points mended per second with the Repair boost.
	/// </summary>
	private const float RepairHitPointsPerSecond = 2f;

	public static float GetEnergyMultiplier()
	{
		return UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Gesture) ? GestureEnergyMultiplier : 1f;
	}

	public static float GetRegenarationSpeed()
	{
		return UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Repair) ? RepairHitPointsPerSecond : 0f;
	}
}
