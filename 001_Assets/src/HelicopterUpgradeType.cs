/// <summary>
/// The five upgradable parameters of a helicopter. The value is the icon index in the hangar, so
/// the order is fixed.
/// </summary>
public enum HelicopterUpgradeType
{
	Speed = 0,
	Strength = 1,
	Bullet = 2,
	Rocket = 3,
	AutoAimingRocket = 4
}
