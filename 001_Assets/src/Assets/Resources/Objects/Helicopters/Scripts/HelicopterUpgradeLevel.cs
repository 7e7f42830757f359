namespace Assets.Resources.Objects.Helicopters.Scripts
{
	/// <summary>
	/// The upgrade level of one parameter of a helicopter. Level3 is the last one.
	/// </summary>
	public enum HelicopterUpgradeLevel
	{
		WithoutUpgrade = 0,
		Level1 = 1,
		Level2 = 2,
		Level3 = 3
	}
}
