/*
 * A six-tier bonus based on online wins, counted as the sum of the pilot's
 * DeathMatchWonNotOnlyBot, TeamWonNotOnlyBot and VictimWonNotOnlyBot counters. The sum is
 * cumulative, so each claim moves CurrentState to the next larger target and the same total is
 * compared again. Name and Description show the current target, and the bonus is listed until all
 * six states are claimed.
 */
using System.Collections.Generic;
using Assets.Scripts.Localization;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public class FreeBonusOnlineWins : FreeBonusBase
    {
        public override string Name
        {
            get
            {
                return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.OnlineWinsBonus), this.CurrentState.ActionsCountToDo);
            }
        }

        public override string Description
        {
            get
            {
                return string.Format("{0} / {1}", this.CompletedActions, this.CurrentState.ActionsCountToDo);
            }
        }

        public override FreeBonus FreeBonus
        {
            get
            {
                return FreeBonus.OnlineWins;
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
                        new FreeBonusState(5, new SecureInt32(2), true),
                        new FreeBonusState(20, new SecureInt32(10), true),
                        new FreeBonusState(50, new SecureInt32(20), true),
                        new FreeBonusState(100, new SecureInt32(50), true),
                        new FreeBonusState(500, new SecureInt32(100), true),
                        new FreeBonusState(1000, new SecureInt32(200), true)
                    };
                }

                return this.states;
            }
        }

        public override int CompletedActions
        {
            get
            {
               // Read live from the profile on each access, so claiming a tier does not lower the
               // progress shown.
               return Profile.Pilot.DeathMatchWonNotOnlyBot + Profile.Pilot.TeamWonNotOnlyBot + Profile.Pilot.VictimWonNotOnlyBot;
            }
        }
    }
}
