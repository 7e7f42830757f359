/*
 * Per-frame steps for a helicopter that turn control input and cooldowns into shots and
 * active-armory effects. UpdateGuns sets the fire flags from input and ammo for the local
 * helicopter, then handles the auto-aiming rocket. That rocket fires only when AutoAimingManager
 * holds a lock and the nuclear cooldown is over. Rockets, bullets and IRCM then fire from the
 * flags. UpdateActivites starts, ticks or throttles the selected active item, from local input or
 * from the helicopter's IsActivateActiveArmory flag. Timing uses unscaled delta time, so
 * Time.timeScale does not slow these cooldowns.
 */
using System;
using UnityEngine;
using Irrelevant.Assets.Scripts.Utils;

namespace Assets.Resources.Objects.Helicopters.Scripts
{
    public static class GunUtils
    {
        #region Fields and properties
        /// <summary>
        /// Shared by all helicopters: seconds left before the ammo or IRCM active can be triggered
        /// again; 0 or less means ready.
        /// </summary>
        private static float IRCFrequence = 0;
        #endregion

        #region Public methods
        public static void UpdateGuns(this Helicopter helicopter,
                                      ActionTimer machineGunTimer,
                                      ActionTimer rocketTimer,
                                      ActionTimer autoAimingRocketTimer)
        {

            // Only the local helicopter derives its fire flags from input here; for others the
            // flags keep whatever value they already hold and still drive the shots below.
            if (helicopter.IsLocal)
            {
                // A held trigger sets no flag when the ammo count is 0.
                helicopter.IsFireBullet = helicopter.ControlAxis.IsFireBullet && helicopter.HelicopterInfo.Bullets > 0;
                helicopter.IsFireRocket = helicopter.ControlAxis.IsFireRocket && helicopter.HelicopterInfo.Rockets > 0;
                helicopter.IsFireIrcm = helicopter.ControlAxis.IsFireIRCM;
                

                // The nuclear cooldown counts down whichever missile is selected.
                if(helicopter.nucleareRocketTime > 0)
                    helicopter.nucleareRocketTime -= Time.unscaledDeltaTime;


                // The next if is the whole body of this one, so during the nuclear cooldown the
                // auto-aiming timer is not ticked and no auto-aiming rocket can fire.
                if(helicopter.nucleareRocketTime <= 0)
                if ( autoAimingRocketTimer.Tick(Time.unscaledDeltaTime) &&
                          helicopter.IsActive && helicopter.ControlAxis.IsFireAutoAimingRocket &&
                          AutoAimingManager.IsAimTaken)
                {
                    // FireRocket clears the lock, so the next auto-aiming shot waits for a new
                    // catch countdown.
                    AutoAimingManager.FireRocket(helicopter);
                    autoAimingRocketTimer.ResetTimer();

                    // Only the nuclear missile starts the 120 s cooldown.
                    if (ArmoryManager.SelectedMissile == ArmoryItem.MissileNuclear)
                        helicopter.nucleareRocketTime = 120;
                }
            }


            // Tick is called every frame before the flag is checked; a shot goes off only when it
            // returns true and the flag is set, and the timer is then reset.
            if (rocketTimer.Tick(Time.unscaledDeltaTime) && helicopter.IsFireRocket)
            {
                helicopter.FireRocket();
                rocketTimer.ResetTimer();
            }

            if (machineGunTimer.Tick(Time.unscaledDeltaTime) && helicopter.IsFireBullet)
            {
                helicopter.FireBullet();
                machineGunTimer.ResetTimer();
            }

            // IRCM needs full energy, compared with a 0.001 tolerance since the values are floats,
            // and empties it; only the own helicopter can fire it.
            if (helicopter.IsFireIrcm && helicopter.IsMine && Math.Abs(helicopter.HelicopterInfo.Energy - helicopter.HelicopterInfo.MaxEnergy) < 0.001)
            {
                helicopter.FireIrcm();
                helicopter.HelicopterInfo.Energy = 0;
            }
        }

        public static void UpdateActivites(this Helicopter helicopter)
        {
            bool isActivateArmory = false;
            if (helicopter.IsLocal)
            {
                // Only a local request with at least one active left counts; for other helicopters
                // the cases below rely on IsActivateActiveArmory.
                isActivateArmory = helicopter.ControlAxis.IsActivateActives && helicopter.HelicopterInfo.Actives > 0;
            }

            switch (helicopter.ArmoryActive)
            {
                case ArmoryItem.ActiveStealth:
                    // A stealth run starts only when no timer exists and the model is visible; the
                    // timer is built with DeactivateActiveArmory as its action and the item's time
                    // modifier for both numeric arguments.
                    if (helicopter.stealthActivateTimer == null && helicopter.Model != null && helicopter.Model.Visible)
                    {
                        if (isActivateArmory || helicopter.IsActivateActiveArmory)
                        {
                            helicopter.stealthActivateTimer = new ActionTimer<Helicopter>(helicopter.DeactivateActiveArmory,
                                                                            ArmoryManager.GetTimeModifier(ArmoryItem.ActiveStealth), ArmoryManager.GetTimeModifier(ArmoryItem.ActiveStealth));
                            helicopter.InitStealthShieldEffect(true);
                            helicopter.ActivateActiveArmory();
                        }
                    }
                    else if (helicopter.stealthActivateTimer != null && helicopter.Model != null && helicopter.Model.Visible)
                    {
                        helicopter.stealthActivateTimer.Tick(helicopter, Time.unscaledDeltaTime);
                    }
                    break;

                case ArmoryItem.ActiveRepair:
                    if (helicopter.repairActivateTimer == null && helicopter.Model != null && helicopter.Model.Visible)
                    {
                        if (isActivateArmory || helicopter.IsActivateActiveArmory)
                        {
                            helicopter.repairActivateTimer = new ActionTimer<Helicopter>(helicopter.DeactivateActiveArmory,
                                                                                          ArmoryManager.GetTimeModifier(
                                                                                              ArmoryItem.ActiveRepair),
                                                                                          ArmoryManager.GetTimeModifier(
                                                                                              ArmoryItem.ActiveRepair));
                            helicopter.ActivateActiveArmory();
                        }
                    }
                    else if (helicopter.repairActivateTimer != null && helicopter.Model != null && helicopter.Model.Visible)
                    {
                        // Heals at the item's value modifier per second, e.g. 10 over a 0.02 s
                        // frame adds 0.2 hit points; a helicopter at 0 hit points is not healed.
                        if (helicopter.HelicopterInfo.HitPoints > 0)
                        {
                            helicopter.HelicopterInfo.HitPoints += ArmoryManager.GetValueModifier(ArmoryItem.ActiveRepair)*
                                                                   Time.unscaledDeltaTime;
                        }
                        helicopter.repairActivateTimer.Tick(helicopter, Time.unscaledDeltaTime);
                    }
                    break;

                case ArmoryItem.ActiveAmmo:
                case ArmoryItem.ActiveIRCM:
                    // Ammo and IRCM share one throttle: the own helicopter's request is accepted
                    // only when it has run out, and it is then set to 0.5 s.
                    if (isActivateArmory && helicopter.IsMine)
                    {
                        if (IRCFrequence <= 0)
                        {
                            helicopter.ActivateActiveArmory();
                            IRCFrequence = 0.5f;
                        }
                    }
                    break;

                case ArmoryItem.ActiveShield:

                    // Counts down every frame for every helicopter and is not clamped, so it goes
                    // negative while idle.
                    helicopter.powerShieldTimer -= Time.unscaledDeltaTime;
                    if (helicopter.powerShieldTimer <= 0 && helicopter.IsActive)
                    {
                        // Reads the control input directly. A press after the timer runs out
                        // always restarts the 60 s cooldown, whichever branch follows.
                        if (helicopter.ControlAxis.IsActivateActives)
                        {
                            helicopter.powerShieldTimer = 60;

                            // With no request from input or flag, a press while the shield effect
                            // is showing drops the shield's hit points to 0.
                            if (!isActivateArmory && !helicopter.IsActivateActiveArmory)
                            {
                                if (helicopter.ShieldEffect != null && helicopter.ShieldEffect.activeInHierarchy)
                                {
                                    helicopter.HelicopterInfo.ShieldHitPoints = 0;
                                }
                            }
                            else if (isActivateArmory || helicopter.IsActivateActiveArmory && helicopter.HelicopterInfo.ShieldHitPoints < 1)
                            {
                                // The shield is raised only on a visible model with shield hit
                                // points under 30.
                                if (helicopter.Model != null && helicopter.Model.Visible && helicopter.HelicopterInfo.ShieldHitPoints < 30)
                                {
                                    helicopter.ActivateActiveArmory();
                                    helicopter.InitShieldEffect(true);
                                }
                            }
                        }
                    }

                    break;
            }

            // Counted down by the own helicopter only, once a frame. Clamping at zero lets the <= 0
            // check above pass on the next press.
            if (helicopter.IsMine && IRCFrequence > 0)
            {
                IRCFrequence -= Time.unscaledDeltaTime;
                if (IRCFrequence < 0)
                {
                    IRCFrequence = 0;
                }
            }
        }
        #endregion
    }
}
