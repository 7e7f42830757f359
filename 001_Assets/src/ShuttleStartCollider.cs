/*
 * Calls Hit with ExplosionWave on a Helicopter that collides with this object. The collider must
 * be on layer 8, and the Helicopter is looked for three parents above it.
 */
using Irrelevant.Assets.Scripts.World;
using Irrelevant.Assets.Scripts.World.Projectile;
using UnityEngine;

public class ShuttleStartCollider : UnityBehaviour
{
    private void OnCollisionEnter(Collision collisionInfo)
    {
        var layer = collisionInfo.collider.gameObject.layer;
        if (layer == 8)
        {
            var parent = collisionInfo.collider.gameObject.transform.parent;
            if (parent != null)
            {
                var grandParent = parent.parent;
                if (grandParent != null)
                {
                    // Only the object exactly three levels up is checked. A Helicopter at any
                    // other level is not hit.
                    var greatGrandParent = grandParent.parent;
                    if (greatGrandParent != null)
                    {
                        var vehicle = greatGrandParent.gameObject.GetComponent<Helicopter>();
                        if (vehicle != null)
                        {
                            vehicle.Hit(0, 1000, 0, ProjectileType.ExplosionWave);
                        }//Helicopter
                    }//parent2
                }//parent
            }//parent
        }//layer
    }//collision
}
