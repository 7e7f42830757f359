/// <summary>
/// The five loadout slots, in the order the armory screen draws them.
/// </summary>
public enum ArmoryItemType
{
	Gun,
	Rocket,
	Missile,
	Active,
	Passive
}
