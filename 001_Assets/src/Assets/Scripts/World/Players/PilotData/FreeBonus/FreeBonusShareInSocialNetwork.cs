/*
 * A one-state bonus that is never listed, because IsShow is false. Its progress is fixed at 1, so
 * its single state's target is always checked against 1. Name and Description keep the base empty
 * strings. FreeBonusHelper.ResetDailyBonuses sets its completed count back to 0 on each new day.
 */
using System.Collections.Generic;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public class FreeBonusShareInSocialNetwork : FreeBonusBase
    {
        public override FreeBonus FreeBonus
        {
            get
            {
                return FreeBonus.ShareInSocialNetwork;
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
                        new FreeBonusState(1, new SecureInt32(1), true)
                    };
                }

                return this.states;
            }
        }

        public override int CompletedActions
        {
            get
            {
                return 1;
            }
        }

        public override bool IsShow
        {
            get
            {
                return false;
            }
        }
    }
}
