/// <summary>
/// A shot of the older weapon system (BulletWeapon): the damage it does and who fired it (a
/// player id), set where it is fired.
/// </summary>
public class Weapon : UnityBehaviour
{
	public int damage;
	public int owner;
}
