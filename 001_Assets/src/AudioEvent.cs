/// <summary>
/// The game's sounds, played through AudioManager. Each one names its clip in
/// Assets.Scripts.AudioManager.AudioSrc (GunHit and RocketHit are the hits on a vehicle).
/// </summary>
public enum AudioEvent
{
	GunHit,
	RocketHit,
	LowHealth,
	UnderAttack,
	AimIsTargeted,
	ExplosionHelicopter,
	ExplosionHelicopterWater,
	ExplosionObject,
	NucleareMissile,
	MissionComplete,
	MissionFailed,
	ShuttleLaunch,
	ShuttleFly,
	YouWin,
	YouLoose
}
