using Irrelevant.Assets.Scripts.World.Projectile;

/// <summary>
/// A helicopter's controller in the older weapon system (HelicopterControl, HelicopterControlBot):
/// a bullet's damage goes to the helicopter on the same object as a bullet hit.
/// </summary>
public class PlayerGameObject : UnityBehaviour
{
	public virtual void makeDamage(int damage, int owner)
	{
		var helicopter = GetComponent<Helicopter>();
		if (helicopter != null)
		{
			helicopter.Hit(owner, damage, (int)ArmoryItem.GunDefault, ProjectileType.Bullet);
		}
	}
}
