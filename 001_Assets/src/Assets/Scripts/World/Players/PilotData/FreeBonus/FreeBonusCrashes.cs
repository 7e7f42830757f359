/*
 * A single-state bonus whose progress is the pilot's total crash count from the profile. It uses
 * the base visibility and claim rules, so it is listed until its one state is claimed, and its
 * description shows progress as current / target.
 */
using System.Collections.Generic;
using Assets.Scripts.Localization;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public class FreeBonusCrashes : FreeBonusBase
    {
        public override string Name
        {
            get
            {
                return LocalizationManager.ToLocalizedString(LocalizationKey.CrashesBonus);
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
                return FreeBonus.Crashes;
            }
        }

        public override List<FreeBonusState> States
        {
            get
            {
                // Built once on first access and reused afterwards by this instance.
                if (this.states == null)
                {
                    this.states = new List<FreeBonusState>
                    {
                        new FreeBonusState(10, new SecureInt32(50000), false)
                    };
                }

                return this.states;
            }
        }

        public override int CompletedActions
        {
            get
            {
                // Read live from the profile, so this class never resets the progress.
                return Profile.Pilot.Crashes;
            }
        }
    }
}
