/*
 * Launches a scene shuttle once the rating's LeftTime drops below 30. The launch turns on the
 * exhaust particles, the optional stationary effects and the launch sound, and removes the static
 * collision object. Update then lifts the shuttle with rising speed. Above a height of 1000 the
 * stationary effects stop, and above 5000 the shuttle stops and the component disables itself.
 */
using Assets.Scripts;
using UnityEngine;

public class ShuttleStart : UnityBehaviour
{
    public GameObject ParticleSystemObject;
    public GameObject[] StationarParticleSystemObjects;
    public float ShuttleSpeed;
    public float ShuttleAccel;
    public float ShuttleDelayStart;
    public bool PlayAudio;
    public GameObject StaticCollisionObject;

    private float ShuttleIgnitionTime;
    private ParticleSystem ps;
    private ParticleSystemRenderer pr;
    private bool ShuttleLaunched;
    private bool LoopedClipStartPlay;
    private bool StationarEffectRun;

    private void Update()
    {
        if (GameContent.Instance == null)
            return;
        if (GameContent.Instance.PlayersRating == null)
            return;

        // ShuttleLaunched makes this a one-time launch.
        if (GameContent.Instance.PlayersRating.LeftTime < 30 && !ShuttleLaunched)
            ShuttleLaucnh();

        if (ShuttleLaunched)
            UpdateShuttleMovement();
    }

    private void ShuttleLaucnh()
    {
        if (!ParticleSystemObject.active)
        {
            ParticleSystemObject.active = true;
            ps = ParticleSystemObject.GetComponent<ParticleSystem>();
            pr = ParticleSystemObject.GetComponent<ParticleSystemRenderer>();
        }

        ShuttleLaunched = true;

        if (Profile.ProfileData.HdEffects)
        {
            foreach (GameObject go in StationarParticleSystemObjects)
            {
                // A null entry ends the walk, and any effects listed after it stay off.
                if (go == null) break;
                go.active = true;
                StationarEffectRun = true;
            }
        }

        Destroy(StaticCollisionObject);
        if (PlayAudio) AudioManager.Play(AudioEvent.ShuttleLaunch, Transform.position, 6000);
    }

    private void ShuttleStop()
    {
        ShuttleAccel = 0;
        ShuttleSpeed = 0;
        ps.Stop();
        enabled = false;

        // Destruction waits for the particles' start lifetime, so particles already emitted can
        // live out their lifetime.
        Destroy(ParticleSystemObject, ps.startLifetime);
        if (PlayAudio)
            AudioManager.StopPlayLoop(AudioEvent.ShuttleFly);
    }

    private void UpdateShuttleMovement()
    {
        // The clock runs from launch, so ShuttleDelayStart is the wait between launch and
        // lift-off.
        ShuttleIgnitionTime += Time.unscaledDeltaTime;
        if (ShuttleIgnitionTime > ShuttleDelayStart)
        {
            if (ps != null && ps.isPlaying == false)
                ps.Play();
            // Moves at the current speed, then accelerates. Example: with speed 10 and accel 5, a
            // 0.1 s frame moves 1 unit and leaves speed at 10.5.
            Transform.Translate(Vector3.up * ShuttleSpeed * Time.unscaledDeltaTime, Space.World);
            ShuttleSpeed += ShuttleAccel * Time.unscaledDeltaTime;
            // The plume's z scale follows the speed, so the plume lengthens as the shuttle speeds
            // up.
            ParticleSystemObject.transform.localScale = new Vector3(10, 10, ShuttleSpeed);
            if (Transform.position.y > 5000) ShuttleStop();
        }

        if (StationarEffectRun)
        {
            if (Transform.position.y > 1000)
            {
                foreach (GameObject go in StationarParticleSystemObjects)
                {
                    // As at the launch, a null entry ends the list of effects that were started.
                    if (go == null) break;
                    ParticleSystem ps = go.GetComponent<ParticleSystem>();
                    if (ps != null)
                    {
                        ps.Stop();
                        Destroy(go, ps.startLifetime);
                        StationarEffectRun = false;
                    }
                }
            }
        }

        if (PlayAudio && !LoopedClipStartPlay)
        {
            // The looping flight sound starts once the time since launch passes the launch clip's
            // length, and only once.
            if (AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.ShuttleLaunch].length < ShuttleIgnitionTime)
            {
                AudioManager.StartPlayLoop(AudioEvent.ShuttleFly, 1.0f, true, 7);
                LoopedClipStartPlay = true;
            }
        }
    }
}
