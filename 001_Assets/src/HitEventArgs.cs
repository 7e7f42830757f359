using System;
using Irrelevant.Assets.Scripts.World.Projectile;

/// <summary>
/// Helicopter.HelicopterHit: the helicopter was hit, and by what kind of projectile.
/// </summary>
public class HitEventArgs : EventArgs
{
	public HitEventArgs(ProjectileType projectileType)
	{
		ProjectileType = projectileType;
	}

	public ProjectileType ProjectileType { get; private set; }
}
