/*
 * Explosion wave whose sphere collider radius follows keyframes over a fixed 10-second life. Start
 * records the initial radius, schedules destruction at 10 seconds, and plays a water or object
 * sound unless a mission video is playing. Update normalizes elapsed time to 0..1 and interpolates
 * the radius between the current keyframe pair. Barrel reads PlayerId to credit the explosion.
 */
using UnityEngine;

[System.Serializable]
public class OverLifeFloatStruct
{
    public float time;
    public float value;
}

public class ExplosionNew : UnityBehaviour
{
    public static readonly int NetworkGroupId = 23;
    public bool IsWaterExplosion;

    private SphereCollider sphereCollider;

    /// <summary>
    /// Time is normalized to the 10-second life and value multiplies the initial radius; with fewer
    /// than two keys the radius never changes.
    /// </summary>
    public OverLifeFloatStruct[] colliderSizeOverLife;
    private int curColliderSizeOverLife;

    private float initialColliderRadius;

    private float explosionTime;

    private bool PlaySound = true;

    public int PlayerId { get; set; }

    public int Damage { get { return 500; } }

    private void Start()
    {
        this.sphereCollider = this.gameObject.GetComponent<SphereCollider>();
        // A component's name is its game object's name, so this renames the object.
        this.sphereCollider.name = "ExplosionWave";
        this.initialColliderRadius = this.sphereCollider.radius;

        this.explosionTime = 0;

        Destroy(this.gameObject, 10 /*explosion time*/);
        this.transform.rotation = Quaternion.identity;

        if (this.PlaySound && !MissionDescriptionVideo.IsVideoPlay)
        {
            if (this.IsWaterExplosion)
            {
                AudioManager.Play(AudioEvent.ExplosionHelicopterWater, this.transform.position, 1000 /*explosion maxDist*/);
            }
            else
            {
                AudioManager.Play(AudioEvent.ExplosionObject, this.transform.position, 1000 /*explosion maxDist*/);
            }
        }
    }

    private void Update()
    {
        this.explosionTime += Time.unscaledDeltaTime;
        float explosionTimeNormalized = this.explosionTime / 10f /*explosion time*/;
        if (this.curColliderSizeOverLife + 1 < this.colliderSizeOverLife.Length && this.sphereCollider != null)
        {
            float startValue = this.colliderSizeOverLife[this.curColliderSizeOverLife].value;
            float startTime = this.colliderSizeOverLife[this.curColliderSizeOverLife].time;
            float endValue = this.colliderSizeOverLife[this.curColliderSizeOverLife + 1].value;
            float endTime = this.colliderSizeOverLife[this.curColliderSizeOverLife + 1].time;
            // Moves forward at most one segment per frame; past the final key the index stops
            // there and Mathf.Lerp clamps t to 1, holding the last value.
            if (explosionTimeNormalized > endTime)
            {
                this.curColliderSizeOverLife++;
                if (this.curColliderSizeOverLife + 1 < this.colliderSizeOverLife.Length)
                {
                    startValue = endValue;
                    startTime = endTime;
                    endValue = this.colliderSizeOverLife[this.curColliderSizeOverLife + 1].value;
                    endTime = this.colliderSizeOverLife[this.curColliderSizeOverLife + 1].time;
                }
            }

            // Example: keys (0, 1) and (0.5, 3) at 2.5 s give a normalized time of 0.25, t of 0.5
            // and a radius twice the initial one.
            this.sphereCollider.radius = Mathf.Lerp(this.initialColliderRadius * startValue, this.initialColliderRadius * endValue, (explosionTimeNormalized - startTime) / (endTime - startTime));
        }
    }
}
