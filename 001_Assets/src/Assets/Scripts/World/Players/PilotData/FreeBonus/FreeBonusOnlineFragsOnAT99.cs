/*
 * A single-state bonus whose progress is the pilot's online frags with the AT99 helicopter,
 * counting both multiplayer and tournament frags. It uses the base visibility rules. Once its
 * state is claimed, FreeBonusHelper.IsBonusTaken reports it as taken, which is what the X2 frags
 * bonus waits for before it is shown.
 */
using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.Localization;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public class FreeBonusOnlineFragsOnAT99 : FreeBonusBase
    {
        public override string Name
        {
            get
            {
                return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.OnlineFragsOnAT99Bonus), this.CurrentState.ActionsCountToDo);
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
                return FreeBonus.OnlineFragsOnAT99;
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
                        new FreeBonusState(99, new SecureInt32(999999), false)
                    };
                }

                return this.states;
            }
        }

        public override int CompletedActions
        {
            get
            {
                int result = 0;
                // A null or empty helicopter list gives 0 progress.
                if (Profile.Pilot.BoughtHelicopters != null && Profile.Pilot.BoughtHelicopters.Count > 0)
                {
                    foreach (var helicopter in Profile.Pilot.BoughtHelicopters)
                    {
                        if (helicopter.HelicopterModelType == HelicopterModelType.At99)
                        {
                            // Assigned rather than added, so if several bought entries share the
                            // model, the last one in list order decides the value.
                            result = helicopter.FragsInMultiplayer + helicopter.FragsInTournament;
                        }
                    }
                }

                return result;
            }
        }
    }
}
