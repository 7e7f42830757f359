/*
 * A one-state bonus that tracks today's flight time in seconds from the profile.
 * FreeBonusHelper.ResetDailyBonuses clears that time, together with this bonus's count, on each
 * new day. The bonus is listed whenever the internet is available, whether or not it is taken. Its
 * progress appears as a clock string only until it is taken.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Localization;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public class FreeBonusDailyFlight : FreeBonusBase
    {
        public override string Name
        {
            get
            {
                return LocalizationManager.ToLocalizedString(LocalizationKey.TodayFlightBonus);
            }
        }
                
        public override string Description
        {
            get
            {
                string result = string.Empty;
                if (!this.IsTaken)
                {
                    // Progress is in seconds; for example, 754 becomes 00:12:34. TimeSpan.Hours
                    // wraps at 24, so whole days are not shown.
                    TimeSpan t = new TimeSpan(0, 0, 0, this.CompletedActions);
                    string h = t.Hours < 10 ? "0" + t.Hours : t.Hours.ToString();
                    string m = t.Minutes < 10 ? "0" + t.Minutes : t.Minutes.ToString();
                    string s = t.Seconds < 10 ? "0" + t.Seconds : t.Seconds.ToString();
                    // The target appears as whole minutes, from integer division of
                    // ActionsCountToDo by 60.
                    result = string.Format("{0}:{1}:{2} / 00:{3}:00", h, m, s, this.CurrentState.ActionsCountToDo / 60);
                }

                return result;
            }
        }

        public override FreeBonus FreeBonus
        {
            get
            {
                return FreeBonus.DailyFlight;
            }
        }

        public override List<FreeBonusState> States
        {
            get
            {
                if (this.states == null)
                {
                    this.states = new List<FreeBonusState>
                    {
                        new FreeBonusState(1800, new SecureInt32(2), true)
                    };
                }

                return this.states;
            }
        }

        public override int CompletedActions
        {
            get
            {
                return Profile.Pilot.TodayFlightSeconds;
            }
        }

        public override bool IsShow
        {
            get
            {
                return NetworkManager.IsInternetAvailable;
            }
        }
    }
}
