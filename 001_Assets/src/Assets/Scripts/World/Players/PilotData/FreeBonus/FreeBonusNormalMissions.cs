/*
 * A three-tier bonus based on the number of completed normal missions, compared cumulatively
 * against each tier's target in turn. It uses the base visibility, so it is listed until all three
 * states are claimed. Once the last state is claimed, FreeBonusHelper.IsBonusTaken reports it as
 * taken, which is the condition the HardMissions bonus waits for before it is shown.
 */
using System.Collections.Generic;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Menu;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public class FreeBonusNormalMissions : FreeBonusBase
    {
        public override string Name
        {
            get
            {
                // The name embeds the current tier's target, which stays at the last tier once all
                // tiers are claimed.
                return string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.NormalMissionsBonus), this.CurrentState.ActionsCountToDo);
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
                return FreeBonus.NormalMissions;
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
                return MissionHelper.GetCompletedMissionCount(ComplexityDegree.Normal);
            }
        }
    }
}
