/*
 * Homing rockets for a mission video replay, each paired with at most one IRCM decoy of its target
 * helicopter. Whichever of the two arrives second completes the pairing. Init claims a waiting
 * decoy from IRCMVideo.ActiveIRCM, or else the rocket waits in ActiveRockets for SetIRCM. Either
 * way, the matched rocket and decoy both leave their lists. Update steers toward the target at 300
 * units per second and destroys the rocket after 15 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class RocketWithAutoAiming : ProjectileBase
{
}

public class RocketWithAutoAimingVideo : UnityBehaviour
{
    private Transform targetTransform;
    private float lifeTime;
    
    public int Id { get; private set; }
    
    private int helicopterTargetId;
    private bool isInitialized = false;
    
    private static readonly List<RocketWithAutoAimingVideo> ActiveRockets = new List<RocketWithAutoAimingVideo>();

    public void Init(Vector3 position, Transform target, int rocketId, int targetId)
    {
        Transform.position = position;
        this.targetTransform = target;
        this.Id = rocketId;
        this.helicopterTargetId = targetId;
        
        this.lifeTime = 15;

        var ircm = IRCMVideo.ActiveIRCM.Find(m => m.OwnerId == targetId);
        if (ircm != null)
        {
            this.targetTransform = ircm.transform;
            IRCMVideo.ActiveIRCM.Remove(ircm);
        }
        else
        {
            ActiveRockets.Add(this);
        }

        this.isInitialized = true;
    }

    protected override void Update()
    {
        if (!this.isInitialized)
        {
            return;
        }
        
        // With no target the rocket stops moving, but its lifetime still runs down.
        if (targetTransform != null)
        {
            var targetPosition = targetTransform.position;
            Vector3 newRocketDirection = (targetPosition - this.Transform.position).normalized;

            Vector3 currentRocketDirection = (Transform.forward * 300f).normalized;

            // The direction shifts toward the target by 1.5 per second, 0.03 on a 20 ms frame;
            // when already aligned, the difference normalizes to zero and nothing changes.
            currentRocketDirection += (newRocketDirection - currentRocketDirection).normalized * Time.unscaledDeltaTime * 1.5f;

            Transform.forward = currentRocketDirection.normalized;

            Transform.Translate(300f * Vector3.forward * Time.unscaledDeltaTime, Space.Self);
        }

        this.lifeTime -= Time.unscaledDeltaTime;

        if (this.lifeTime <= 0)
        {
            ActiveRockets.Remove(this);
            DestroyObject(gameObject);
        }
    }

    public static void SetIRCM(IRCMVideo ircm)
    {
        var rocket = ActiveRockets.Find(r => r.helicopterTargetId == ircm.OwnerId);

        // With no waiting rocket, the decoy stays in ActiveIRCM for a later Init to claim.
        if (rocket != null)
        {
            rocket.targetTransform = ircm.transform;
            ActiveRockets.Remove(rocket);
            IRCMVideo.ActiveIRCM.Remove(ircm);
        }
    }

    /// <summary>
    /// Finds the rocket among all replay rockets, those an IRCM diverted included.
    /// </summary>
    public static void RemoveRocket(int rocketId)
    {
        var rocket = Array.Find((RocketWithAutoAimingVideo[])FindObjectsOfType(typeof(RocketWithAutoAimingVideo)), r => r.Id == rocketId);
        if (rocket != null)
        {
            ActiveRockets.Remove(rocket);
            UnityEngine.Object.DestroyObject(rocket.gameObject);
        }
    }
}
