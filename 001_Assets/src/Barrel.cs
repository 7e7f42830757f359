/*
 * Models an explosive barrel that stays inert, with its component disabled, until a hit, a
 * helicopter's rotor or an explosion wave calls Explode. Explode marks it exploded, raises
 * Exploded with the credited player, picks a random launch velocity and spin, and starts the child
 * particle system. On the master client it also sends those values by RPC, so other clients
 * overwrite their own random ones. Update then flies the barrel under DownForce and sphere-casts
 * each step. It stops at layer 4 or outside the world, and chain-explodes other barrels it meets.
 */
using Assets.Scripts.Utils;
using UnityEngine;

public class Barrel : PhotonUnityBehaviour
{
    public GameObject explosionPrefab;

    public float DownForce = 1;
    public float UpForce = 1;
    public bool destroyAfterExplode = true;
    private Vector3 angularVelocity;

    private RaycastHit barrelStepHit;

    private Vector3 ParticleSystemStopPosition;

    private Transform ParticleSystemTransform;
    private Vector3 velocity;
    /// <summary>
    /// Starts at 1, so any positive damage in Hit explodes the barrel: damage 1 leaves 0, which is
    /// &lt;= 0.
    /// </summary>
    private int hitPoints = 1;

    /// <summary>
    /// Player credited with the explosion; it stays -1 until Explode sets it, and it is passed on
    /// to any barrel this one sets off.
    /// </summary>
    private int hitOwner = -1;
    private bool isExploded;
    private ParticleSystem particleSystem;
    /// <summary>
    /// Seconds of particle emission after the explosion; Update counts it down only while the
    /// component is enabled, which happens only after Explode.
    /// </summary>
    public float emissionTimeOut = 2;

    public delegate void ExplosionEvent(Barrel barrel, int hitPlayerId);

    public event ExplosionEvent Exploded;

    public int HitOwner
    {
        get { return this.hitOwner; }
        set { this.hitOwner = value; }
    }

    public int Id
    {
        get;
        set;
    }

    private int HitPoints
    {
        get { return this.hitPoints; }
        set { this.hitPoints = value; }
    }

    public void Hit(int playerId, int damage)
    {
        // A barrel that has already exploded takes no more hits.
        if (this.isExploded)
        {
            return;
        }

        this.HitPoints -= damage;
        if (this.HitPoints <= 0)
        {
            this.Explode(playerId);
        }
    }

    /// <summary>
    /// Does not test isExploded itself; Hit, OnCollisionEnter and RayCastHit each test it first.
    /// </summary>
    public void Explode(int PlayerId)
    {
        this.isExploded = true;
        this.hitOwner = PlayerId;
        this.enabled = true;
        if (this.Exploded != null)
        {
            this.Exploded.Invoke(this, this.HitOwner);
        }

        this.angularVelocity = new Vector3(Random.value, Random.value, Random.value);

        // Horizontal components fall in [-UpForce, UpForce] and the vertical one is exactly
        // UpForce; with UpForce 1 and Random.value 0.75 the x speed is 0.5.
        this.velocity = new Vector3((2.0f*Random.value - 1)*this.UpForce, this.UpForce, (2.0f*Random.value - 1)*this.UpForce);

        this.ParticleSystemTransform.gameObject.active = true;
        this.particleSystem.Play();
        // The RPC goes to all clients, but ServerCalculates applies it only on non-master clients,
        // so the master's values win everywhere.
        if (PhotonNetwork.isMasterClient && this.NetworkView != null)
        {
            this.NetworkView.RPC("ServerCalculates", PhotonTargets.All, this.Transform.position, this.velocity, this.angularVelocity);
        }
    }

    [RPC]
    public void ServerCalculates(Vector3 position, Vector3 velocity, Vector3 angularVelocity)
    {
        if (PhotonNetwork.isNonMasterClientInRoom)
        {
            this.Transform.position = position;
            this.velocity = velocity;
            this.angularVelocity = angularVelocity;
        }
    }

    protected override void OnCollisionEnter(Collision collisionInfo)
    {
        int layer = collisionInfo.collider.gameObject.layer;
        if (layer == 8) // helicopter
        {
            // The collider is taken to sit three levels under the object holding Helicopter; if
            // any parent is missing, the hit is ignored.
            Transform blade = collisionInfo.collider.gameObject.transform.parent;
            if (blade != null)
            {
                Transform body = blade.parent;
                if (body != null)
                {
                    Transform bodyObject = body.parent;
                    if (bodyObject != null)
                    {
                        var helicopter = bodyObject.gameObject.GetComponent<Helicopter>();
                        if (helicopter != null && !this.isExploded)
                        {
                            this.Explode(helicopter.UserOrderNamber);
                        }
                    }
                }
            }
        }
        else if (layer == 12) // Explosion
        {
            var explosion = collisionInfo.collider.gameObject.GetComponent<ExplosionNew>();
            if (explosion != null)
            {
                if (!this.isExploded)
                {
                    this.Explode(explosion.PlayerId);
                }
            }
        }
    }

    protected override void Start()
    {
        this.gameObject.name = "Barrel";
        // Layer 11 is the value RayCastHit on other barrels tests to recognise a barrel.
        this.gameObject.layer = 11;
        this.enabled = false;
        // The first child is expected to hold the ParticleSystem; it stays hidden until Explode
        // shows it.
        this.ParticleSystemTransform = this.Transform.GetChild(0);
        this.ParticleSystemTransform.gameObject.active = false;
        this.particleSystem = this.ParticleSystemTransform.gameObject.GetComponent<ParticleSystem>();
    }

    protected override void Update()
    {
        // Casts a radius-1 sphere along the velocity over the distance this frame's Translate will
        // cover, so contacts are found before the move.
        if (Physics.SphereCast(this.Transform.position, 1.0f, this.velocity, out this.barrelStepHit,
            (this.velocity*Time.unscaledDeltaTime).magnitude,
            GameContent.ClientMask))
        {
            this.RayCastHit(this.barrelStepHit);
        }

        this.velocity.y -= this.DownForce * Time.unscaledDeltaTime;
        this.Transform.Translate(this.velocity * Time.unscaledDeltaTime, Space.World);
        // Spin grows by one degree per frame for each second on every axis; Rotate uses these
        // values as degrees per frame, not scaled by time.
        this.angularVelocity.x += Time.unscaledDeltaTime;
        this.angularVelocity.y += Time.unscaledDeltaTime;
        this.angularVelocity.z += Time.unscaledDeltaTime;
        this.Transform.Rotate(this.angularVelocity.x, this.angularVelocity.y, this.angularVelocity.z);
        // Once the timeout is spent, the particle transform is pinned each frame to the barrel
        // position last recorded during emission, and emission is stopped.
        if (this.emissionTimeOut < 0)
        {
            this.ParticleSystemTransform.position = this.ParticleSystemStopPosition;
            this.particleSystem.enableEmission = false;
            this.particleSystem.Stop();
        }
        else
        {
            this.emissionTimeOut -= Time.unscaledDeltaTime;
            this.ParticleSystemStopPosition = this.Transform.position;
        }
    }

    private void RayCastHit(RaycastHit rayCastHit)
    {
        int layer = rayCastHit.collider.gameObject.layer;
        if (layer == 4 || GameContent.OutWorld(this.transform.position))
        {
            // Only the destruction is delayed by 5 seconds; disabling, hiding and stopping the
            // particles take effect at once.
            Destroy(this.gameObject, 5);
            this.enabled = false;
            this.renderer.enabled = false;
            this.particleSystem.Stop();
        }
        else if (layer == 11) // barrel
        {
            var barrel = rayCastHit.collider.gameObject.GetComponent<Barrel>();
            if (barrel != null)
            {
                if (!barrel.isExploded)
                {
                    barrel.Explode(this.hitOwner);
                }
            }
        }
    }
}
