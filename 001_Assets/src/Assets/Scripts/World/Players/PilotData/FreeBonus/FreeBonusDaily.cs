/*
 * A 30-day streak bonus. Profile.Pilot.BonusesCount holds the current streak day (1 to 30, set by
 * FreeBonusHelper.ResetDailyBonuses), and the completed-state count is compared against that day
 * instead of against the number of states. Each day maps to one entry of the state list through
 * TodayState, and a claim raises the completed count to the current day. The bonus is hidden from
 * the regular bonus list, and FreeBonusHelper.GetAvailableBonusCount counts it separately while it
 * is not taken.
 */
using System.Collections.Generic;
using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.PilotData.UpgradeBonus;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public class FreeBonusDaily : FreeBonusBase
    {
        public override string Name
        {
            get
            {
                return LocalizationManager.ToLocalizedString(LocalizationKey.DailyBonus);
            }
        }

        public override FreeBonus FreeBonus
        {
            get
            {
                return FreeBonus.Daily;
            }
        }

        public override List<FreeBonusState> States
        {
            get
            {
                if (this.states == null)
                {
                    // Holds one state per streak day, in day order. Some days build their state
                    // from a dictionary of upgrade bonuses instead of a SecureInt32 value. Those
                    // dictionary values are logged as hours when granted, so 24 * 7 logs as 168.
                    this.states = new List<FreeBonusState>
                    {
                        new FreeBonusState(1, new SecureInt32(3000), false),
                        new FreeBonusState(2, new SecureInt32(10000), false),
                        new FreeBonusState(3, new Dictionary<UpgradeBonus.UpgradeBonus, int>
                        {
                           {UpgradeBonus.UpgradeBonus.Gesture, 24}
                        }),
                        new FreeBonusState(4, new SecureInt32(45000), false),
                        new FreeBonusState(5, new SecureInt32(5), true),
                        new FreeBonusState(6, new SecureInt32(50000), false),
                        new FreeBonusState(7, new SecureInt32(55000), false),
                        new FreeBonusState(8, new Dictionary<UpgradeBonus.UpgradeBonus, int>
                        {
                           {UpgradeBonus.UpgradeBonus.Shield, 24}
                        }),
                        new FreeBonusState(9, new SecureInt32(60000), false),
                        new FreeBonusState(10, new SecureInt32(10), true),
                        new FreeBonusState(11, new SecureInt32(110000), false),
                        new FreeBonusState(12, new SecureInt32(120000), false),
                        new FreeBonusState(13, new Dictionary<UpgradeBonus.UpgradeBonus, int>
                        {
                           {UpgradeBonus.UpgradeBonus.Xp, 24}
                        }),
                        new FreeBonusState(14, new SecureInt32(120000), false),
                        new FreeBonusState(15, new SecureInt32(15), true),
                        new FreeBonusState(16, new SecureInt32(160000), false),
                        new FreeBonusState(17, new SecureInt32(170000), false),
                        new FreeBonusState(18, new Dictionary<UpgradeBonus.UpgradeBonus, int>
                        {
                           {UpgradeBonus.UpgradeBonus.Repair, 24}
                        }),
                        new FreeBonusState(19, new SecureInt32(170000), false),
                        new FreeBonusState(20, new SecureInt32(20), true),
                        new FreeBonusState(21, new SecureInt32(220000), false),
                        new FreeBonusState(22, new SecureInt32(240000), false),
                        new FreeBonusState(23, new Dictionary<UpgradeBonus.UpgradeBonus, int>
                        {
                           {UpgradeBonus.UpgradeBonus.Radar, 24 * 7}
                        }),
                        new FreeBonusState(24, new SecureInt32(240000), false),
                        new FreeBonusState(25, new SecureInt32(25), true),
                        new FreeBonusState(26, new SecureInt32(260000), false),
                        new FreeBonusState(27, new SecureInt32(270000), false),
                        new FreeBonusState(28, new Dictionary<UpgradeBonus.UpgradeBonus, int>
                        {
                           {UpgradeBonus.UpgradeBonus.Shield, 24 * 7}
                        }),
                        new FreeBonusState(29, new SecureInt32(280000), false),
                        new FreeBonusState(30, new SecureInt32(30), true),
                    };
                }

                return this.states;
            }
        }

        public override bool IsShow
        {
            get
            {
                // Always false, so GetBonusListToShow never includes this bonus.
                return false;
            }
        }

        public override bool IsTaken
        {
            get
            {
                // Catches up a completed count that has fallen two or more behind the current day.
                // Reading this property therefore saves the new count to the profile as a side
                // effect.
                if (Profile.Pilot.BonusesCount - this.CompletedStateCount >= 2)
                {
                    // A count of 1 is moved straight to the current day, which marks the day as
                    // taken. For example, BonusesCount 5 with a count of 1 becomes 5.
                    if (this.CompletedStateCount == 1)
                    {
                        this.SetCompletedStateCount(Profile.Pilot.BonusesCount);
                    }
                    else
                    {
                        // Any other lagging count is set one short of the day, so today stays
                        // claimable. For example, BonusesCount 5 with a count of 2 becomes 4, and
                        // IsTaken returns false.
                        this.SetCompletedStateCount(Profile.Pilot.BonusesCount - 1);
                    }
                }
                // Taken once the completed count equals the current day. After ResetDailyBonuses
                // sets the count to BonusesCount - 1, claiming one state makes this true.
                return this.CompletedStateCount == Profile.Pilot.BonusesCount;
            }
        }

        public FreeBonusState TodayState
        {
            get
            {
                // BonusesCount starts at 1, so day 1 maps to the first state. While the completed
                // count is BonusesCount - 1, this is the same state as CurrentState.
                return this.States[Profile.Pilot.BonusesCount - 1];
            }
        }
    }
}
