namespace Irrelevant.Assets.Scripts.World.Projectile
{
	/// <summary>
	/// What hit a helicopter or flies as a projectile. The number is sent with hits and projectile
	/// spawns to the other players, so the values are fixed.
	/// </summary>
	public enum ProjectileType
	{
		Bullet = 0,
		Rocket = 1,
		RocketWithAutoAiming = 2,
		Ircm = 3,
		ExplosionWave = 4
	}
}
