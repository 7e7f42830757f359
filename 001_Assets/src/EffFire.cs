/*
 * Particle muzzle effects that play only on HD-capable settings. Shoot activates and plays an
 * emitter and sets a countdown to its duration. Update decrements the countdown and deactivates
 * the emitter's object once it drops below zero. EffRocketStart does the same for separate fire
 * and smoke children.
 */
using UnityEngine;

public class EffFire : UnityBehaviour
{
    protected ParticleSystem FireEmitter;
    private float fireEffectCountDown;

    public virtual void Shoot()
    {
        if (Options.IsHdCapable && this.FireEmitter != null)
        {
            this.FireEmitter.gameObject.SetActive(true);
            this.fireEffectCountDown = this.FireEmitter.duration;
            this.FireEmitter.Play(true);
        }
    }

    protected override void Start()
    {
        // The base emitter is on this component's own object, so deactivating it also halts this
        // Update until Shoot reactivates the object.
        this.FireEmitter = this.transform.GetComponent<ParticleSystem>();
    }

    protected override void Update()
    {
        if (this.fireEffectCountDown < 0 && this.FireEmitter.gameObject.activeSelf)
        {
            this.FireEmitter.gameObject.SetActive(false);
        }
        else
        {
            this.fireEffectCountDown -= Time.unscaledDeltaTime;
        }
    }
}

public class EffRocketStart : EffFire
{
    protected ParticleSystem SmokeEmitter;
    private float smokeEffectCountDown;

    public override void Shoot()
    {
        base.Shoot();
        if (Options.IsHdCapable && this.SmokeEmitter != null)
        {
            this.SmokeEmitter.gameObject.SetActive(true);
            this.smokeEffectCountDown = this.SmokeEmitter.duration;
            this.SmokeEmitter.Play();
        }
    }

    protected override void Start()
    {
        // Does not call base.Start; the fire emitter comes from the child named fire rather than
        // from this object.
        this.FireEmitter = this.transform.FindChild("fire").GetComponent<ParticleSystem>();
        this.SmokeEmitter = this.transform.FindChild("smoke").GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// This private Update hides the base Update, so it runs the base one for the fire child first.
    /// </summary>
    private void Update()
    {
        base.Update();
        if (this.smokeEffectCountDown < 0 && this.SmokeEmitter.gameObject.active)
        {
            this.SmokeEmitter.gameObject.active = false;
        }
        else
        {
            this.smokeEffectCountDown -= Time.unscaledDeltaTime;
        }
    }
}
