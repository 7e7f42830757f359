/*
 * A one-state bonus whose progress is the pilot's online frags for today.
 * FreeBonusHelper.ResetDailyBonuses sets that counter and this bonus's count to 0 on each new day.
 * The bonus is listed whenever the internet is available, including after it is taken.
 */
using System.Collections.Generic;
using Assets.Scripts.Localization;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public class FreeBonusDailyOnlineFrags : FreeBonusBase
    {
        public override string Name
        {
            get
            {
                return LocalizationManager.ToLocalizedString(LocalizationKey.TodayOnlineFragsBonus);
            }
        }

        public override string Description
        {
            get
            {
                // The text is blank once the bonus is taken, because IsShow can still list it.
                return this.IsTaken ? string.Empty : string.Format("{0} / {1}", this.CompletedActions, this.CurrentState.ActionsCountToDo);
            }
        }

        public override FreeBonus FreeBonus
        {
            get
            {
                return FreeBonus.DailyOnlineFrags;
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
                        new FreeBonusState(50, new SecureInt32(2), true)
                    };
                }

                return this.states;
            }
        }

        public override int CompletedActions
        {
            get
            {
                return Profile.Pilot.TodayFragsOnline;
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
