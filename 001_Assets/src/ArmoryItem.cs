/// <summary>
/// The armory's items, grouped by slot. The values are saved (ArmoryManager.Serialize) and used as bit
/// positions (ArmoryManager.GetByteMask), so they must stay as they are and below 32; new items go at
/// the end.
/// </summary>
public enum ArmoryItem
{
	GunDefault = 0,
	GunTracer = 1,
	GunPiercing = 2,
	GunFire = 3,

	RocketDefault = 4,
	RocketFire = 5,
	RocketExplosive = 6,
	RocketBlind = 7,

	MissileDefault = 8,
	MissileFast = 9,
	MissileEM = 10,
	MissileNuclear = 11,
	MissileSlow = 12,
	MissileStun = 13,

	ActiveNone = 14,
	ActiveStealth = 15,
	ActiveShield = 16,
	ActiveRepair = 17,
	ActiveAmmo = 18,
	ActiveIRCM = 19,

	PassiveNone = 20,
	PassiveArmor = 21,
	PassiveSpeed = 22,
	PassiveLock = 23,

	// Missiles the helicopter knows how to take hits from, but which the armory neither sells nor lets
	// a pilot select (ArmoryManager.SelectMissile turns them into MissileDefault).
	MissileFrost = 24,
	MissileLazy = 25,
	MissileStealth = 26
}
