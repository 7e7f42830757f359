/*
 * Bullet that checks for impact each frame by raycasting from its current position along its
 * displacement since the last frame, out to twice that length. A hit spawns an impact effect,
 * damages a bot or player helicopter control and destroys the bullet; the bullet also destroys
 * itself after 1.5 seconds.
 */
using UnityEngine;

public class BulletWeapon : Weapon
{
    private Vector3 PrevPosition;
    private float lifeTime;
    private void Start()
    {
        this.lifeTime = 0;
        this.PrevPosition = Vector3.zero;
    }

    protected override void Update()
    {
        this.lifeTime += Time.unscaledDeltaTime;
        if (this.lifeTime > 1.5)
        {
            Destroy(this.gameObject);
        }

        // Zero marks the first frame, which gives zero displacement and a zero-length ray that
        // hits nothing.
        if (this.PrevPosition == Vector3.zero)
        {
            this.PrevPosition = transform.position;
        }


        Vector3 residualMoving = this.transform.position - this.PrevPosition;
        var ray = new Ray(this.transform.position, residualMoving);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, residualMoving.magnitude*2, GameContent.ClientMask))
        {
            ProjectileFactory.InstantiateBulletHitEffect(hit.point);

            PlayerGameObject player = hit.transform.gameObject.GetComponent<HelicopterControlBot>();
            if (player != null)
            {
                player.makeDamage(this.damage, this.owner);
            }
            else
            {
                player = hit.transform.gameObject.GetComponent<HelicopterControl>();
                if (player != null)
                {
                    player.makeDamage(this.damage, this.owner);
                }
            }

            Destroy(this.gameObject);
        }

        this.PrevPosition = this.transform.position;
    }
}
