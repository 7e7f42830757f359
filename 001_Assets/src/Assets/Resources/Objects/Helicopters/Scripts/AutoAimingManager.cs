/*
 * Keeps one shared auto-aim lock for the local helicopter. While it has auto-aiming rockets and
 * the back camera is off, Update re-picks a target every 0.1 s from opponents near the screen
 * centre. It counts a catch timer down while the same target stays picked and sets IsAimTaken once
 * the timer reaches zero. FireRocket and ResetAim clear the target and the lock, and GunUtils
 * reads IsAimTaken before firing an auto-aiming rocket. All state is static, and the GUI gets a
 * progress ratio after each check.
 */
using System.Linq;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts
{
    public static class AutoAimingManager
    {
        #region Fields and properties

        private const float catchTime = 3f;
        private const float catchTimeFast = 1.5f;
        private const float CheckTargetInterval = .1f;
        
        /// <summary>
        /// Consecutive checks in which the held target was not found; while this is non-zero the
        /// catch timer is frozen and the old target is kept.
        /// </summary>
        private static int failedCheckAttempts;
        
        private static float checkTargetTimer = CheckTargetInterval;

        /// <summary>
        /// Seconds left until the held target locks; reset to CatchTime when a new target is picked
        /// or the old one is dropped.
        /// </summary>
        private static float timerToCatch = CatchTime;

        /// <summary>
        /// Read on each use, so switching missile changes both the lock delay and the ratio sent to
        /// the GUI: 1.5 s for the fast missile, 3 s for others.
        /// </summary>
        private static float CatchTime
        {
            get { return ArmoryManager.SelectedMissile == ArmoryItem.MissileFast ? catchTimeFast : catchTime; }
        }

        public static bool IsAimTaken { get; private set; }

        private static Helicopter TargetHelicopter { get; set; }

        #endregion

        #region Public methods

        public static void FireRocket(Helicopter helicopter)
        {
            helicopter.FireAutoAimingRocket(TargetHelicopter);

            // timerToCatch is left as it is; the next check that finds a target while none is held
            // resets it to CatchTime.
            IsAimTaken = false;
            TargetHelicopter = null;
            // Update does nothing once no auto-aiming rockets are left, so the cleared state is
            // pushed to the GUI here; otherwise the next check does it.
            if (helicopter.HelicopterInfo.AutoAimingRockets == 0)
            {
                GuiManager.Instance.UpdateAutoAimPosition(TargetHelicopter, Mathf.Max(0f, timerToCatch / CatchTime), IsAimTaken);
            }
        }

        public static void ResetAim(Helicopter helicopter)
        {
            IsAimTaken = false;
            TargetHelicopter = null;
            timerToCatch = CatchTime;
            // Same reason as in FireRocket: with no rockets left, Update will not refresh the GUI.
            if (helicopter.HelicopterInfo.AutoAimingRockets == 0)
            {
                GuiManager.Instance.UpdateAutoAimPosition(TargetHelicopter, Mathf.Max(0f, timerToCatch / CatchTime), IsAimTaken);
            }
        }

        public static void Update(Helicopter helicopter,float deltaTime)
        {
            if (helicopter.HelicopterInfo.AutoAimingRockets > 0 && !GuiManager.Instance.IsBackCamera)
            {
                checkTargetTimer -= deltaTime;

                // Paused during a miss streak, so a briefly hidden target cannot finish locking
                // during the gap.
                if (failedCheckAttempts == 0)
                {
                    timerToCatch -= deltaTime;
                }

                if (checkTargetTimer <= 0)
                {
                    checkTargetTimer = CheckTargetInterval;
                    var nearestTarget = SearchNearestTarget(helicopter.UserOrderNamber);

                    // The held target is missing or another one is now preferred. A miss is
                    // tolerated for three checks. On the fourth miss in a row (about 0.4 s), or at
                    // once when a different target wins, the lock and timer are dropped.
                    if (TargetHelicopter != null && (nearestTarget == null || TargetHelicopter.UserOrderNamber != nearestTarget.UserOrderNamber))
                    {
                        if (nearestTarget == null)
                        {
                            failedCheckAttempts++;
                        }
                        if (failedCheckAttempts > 3 || (nearestTarget != null && TargetHelicopter.UserOrderNamber != nearestTarget.UserOrderNamber))
                        {
                            timerToCatch = CatchTime;
                            IsAimTaken = false;
                            failedCheckAttempts = 0;
                        }
                    }
                    else if (TargetHelicopter == null && nearestTarget != null)
                    {
                        timerToCatch = CatchTime;
                        failedCheckAttempts = 0;
                    }
                    else
                    {
                        // Same target as before, or still none: any miss streak ends.
                        failedCheckAttempts = 0;
                    }


                    // During a miss streak the old target stays held; otherwise the search result
                    // replaces it, which is null after the fourth miss.
                    if (failedCheckAttempts == 0)
                    {
                        TargetHelicopter = nearestTarget;
                    }

                    // Locks once the countdown has run out; the targeting sound is turned off when
                    // nothing is held or the lock is already taken.
                    if (TargetHelicopter != null && !IsAimTaken)
                    {
                        if (timerToCatch <= 0)
                        {
                            LockTarget();
                        }
                    }
                    else
                    {
                        AudioManager.UpdateTargetingSound(false);
                    }

                    // Ratio clamped at 0, e.g. fast missile with 0.75 s left gives 0.75 / 1.5 =
                    // 0.5.
                    GuiManager.Instance.UpdateAutoAimPosition(TargetHelicopter, Mathf.Max(0f, timerToCatch / CatchTime), IsAimTaken);
                }
            }
        }

        #endregion

        #region Private methods

        private static void LockTarget()
        {
            IsAimTaken = true;
            AudioManager.Play(AudioEvent.AimIsTargeted, 3);
        }

        private static Helicopter SearchNearestTarget(int helicopterId)
        {
            // Uses 0 when nothing is held.
            int prevHelicopterId = TargetHelicopter != null ? TargetHelicopter.UserOrderNamber : 0;

            Helicopter nearestHelicopter = null;
            Vector3 centerOfScreen = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);

            Camera camera = Camera.main;
            float minDist = float.MaxValue;

            var helicopters = PlayerFactory.GetOpponentHelicopters();

            for (int i = 0; i < helicopters.Count; ++i)
            {
                Helicopter helicopter = helicopters[i];

                // Skips the own helicopter and any without a body or not being rendered, and every
                // candidate when there is no main camera.
                if (helicopter.UserOrderNamber == helicopterId || helicopter.Model.Body == null || camera == null || !helicopter.Model.BodyRenderer.isVisible)
                    continue;

                if (helicopter.IsActivateActiveArmory && helicopter.ArmoryActive == ArmoryItem.ActiveStealth)
                    continue;

                Vector3 pos = helicopter.Model.Body.position;
                Transform cameraTransform = camera.transform;
                Vector3 point = camera.WorldToScreenPoint(pos);
                point.z = 0;
                // Must lie within 65 pixels of the screen centre, scaled by the GUI scale; z is
                // zeroed first so only the on-screen offset counts.
                if ((point - centerOfScreen).magnitude >= 65 * GuiManager.Instance.Scale)
                {
                    continue;
                }

                // Also rejects positions 65 degrees or more off the camera's forward axis,
                // including points behind the camera whose projection can still fall near the
                // centre.
                if (Vector3.Angle(cameraTransform.forward, pos - cameraTransform.position) >= 65)
                    continue;

                if (!PlayerFactory.IsHelicopterVisible(cameraTransform.position, pos - cameraTransform.position))
                    continue;

                float dist = (pos - cameraTransform.position).magnitude;

                // The default missile uses the base range; every other missile scales it by the
                // coefficient.
                float maxAutoAimingDistance = ArmoryManager.SelectedMissile == ArmoryItem.MissileDefault ? Options.MaxAutoAimingDistance : Options.MaxAutoAimingDistance * Options.MaxAutoAimingDistanceKoefficient;

                if (dist < maxAutoAimingDistance)
                {
                    // The current target wins over any nearer one as long as it still qualifies,
                    // in range included, so the lock does not jump between targets.
                    if (helicopter.UserOrderNamber == prevHelicopterId)
                    {
                        nearestHelicopter = helicopter;
                        break;
                    }

                    // Otherwise the candidate closest to the camera in world distance wins.
                    if (dist < minDist)
                    {
                        minDist = dist;
                        nearestHelicopter = helicopter;
                    }
                }
            }

            return nearestHelicopter;
        }

        #endregion
    }
}
