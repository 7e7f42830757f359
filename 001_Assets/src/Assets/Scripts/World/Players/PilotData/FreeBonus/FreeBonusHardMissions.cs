/*
 * A three-tier bonus based on the number of completed hard missions. That count is cumulative, so
 * claiming a tier moves CurrentState to the next, larger target and the same count is compared
 * again. Name and Description show the current tier's target. The bonus stays hidden until every
 * NormalMissions state is claimed, and hides again once all of its own states are claimed.
 */
using System.Collections.Generic;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Menu;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public class FreeBonusHardMissions : FreeBonusBase
    {
        public override string Name
        {
            get
            {
                // The localized text receives the current target as its only format argument.
                return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.HardMissionsBonus), this.CurrentState.ActionsCountToDo);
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
                return FreeBonus.HardMissions;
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
                        new FreeBonusState(10, new SecureInt32(5), true),
                        new FreeBonusState(14, new SecureInt32(10), true)
                    };
                }

                return this.states;
            }
        }

        public override int CompletedActions
        {
            get
            {
                return MissionHelper.GetCompletedMissionCount(ComplexityDegree.Hard);
            }
        }

        public override bool IsShow
        {
            get
            {
                return FreeBonusHelper.IsBonusTaken(FreeBonus.NormalMissions) && !this.IsTaken;
            }
        }
    }
}
