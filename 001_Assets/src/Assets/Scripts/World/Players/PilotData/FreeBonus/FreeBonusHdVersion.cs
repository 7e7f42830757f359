/*
 * A one-time bonus that can be claimed only when the running bundle is the HD version type. IsShow
 * checks the bundle and the base IsTaken, and CompletedActions reports 1 exactly when IsShow is
 * true. As a result, the bonus is claimable on an HD bundle until its single state is claimed, and
 * it has no progress on other bundles.
 */
using System.Collections.Generic;
using Assets.Scripts.Localization;
using Assets.Scripts.Device;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public class FreeBonusHdVersion : FreeBonusBase
    {
        public override string Name
        {
            get
            {
                return LocalizationManager.ToLocalizedString(LocalizationKey.HDBonus);
            }
        }

        public override string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public override FreeBonus FreeBonus
        {
            get
            {
                return FreeBonus.HdVersion;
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
                        new FreeBonusState(1, new SecureInt32(100), true)
                    };
                }

                return this.states;
            }
        }

        public override int CompletedActions
        {
            get
            {
                // There is no recursion here: IsShow reads only the base IsTaken, which depends on
                // the completed-state count alone.
                return this.IsShow ? 1 : 0;
            }
        }

        public override bool IsShow
        {
            get
            {
                return Options.GameVersionTypeByBundle == VersionType.Hd && !this.IsTaken;
            }
        }
    }
}
