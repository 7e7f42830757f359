/*
 * A single-state bonus whose progress is the pilot's online frags with the X2 helicopter, counting
 * both multiplayer and tournament frags. Its visibility is chained to the AT99 frags bonus: it
 * appears only after that bonus is claimed, and disappears once its own state is claimed. Name and
 * Description both show the single state's target.
 */
using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.Localization;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public class FreeBonusOnlineFragsOnX2 : FreeBonusBase
    {
        public override string Name
        {
            get
            {
                return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.OnlineFragsOnX2Bonus), this.CurrentState.ActionsCountToDo);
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
                return FreeBonus.OnlineFragsOnX2;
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
                        new FreeBonusState(199, new SecureInt32(50), true)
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
                        if (helicopter.HelicopterModelType == HelicopterModelType.X2)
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

        public override bool IsShow
        {
            get
            {
                // Listed only after the AT99 frags bonus is taken, and only until this bonus is
                // taken.
                return FreeBonusHelper.IsBonusTaken(FreeBonus.OnlineFragsOnAT99) && !this.IsTaken;
            }
        }
    }
}
