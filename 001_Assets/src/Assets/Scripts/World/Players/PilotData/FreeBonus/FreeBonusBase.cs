/*
 * Defines the shared progress model for a free bonus. Each subclass supplies a fixed list of
 * states, and this class keeps a count of how many of those states have been completed. The
 * current state is derived from that count, and the bonus counts as taken once every state is
 * done. Subclasses supply the progress value that is compared against the current state's target.
 * The count changes only through SetCompletedStateCount, which can also write the counts of all
 * bonuses back into the pilot profile as one semicolon-separated string.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.PilotData.FreeBonus;
using UnityEngine;
using UnityUtils.Secure;

namespace Assets.Scripts.World.Players.PilotData.FreeBonus
{
    public abstract class FreeBonusBase
    {
        /// <summary>
        /// Filled lazily by each subclass's States getter; the base class reads it only through
        /// States.
        /// </summary>
        protected List<FreeBonusState> states;
        /// <summary>
        /// Number of states already claimed, from 0 to TotalStates; it changes only through
        /// SetCompletedStateCount.
        /// </summary>
        private int completedStateCount;

        public virtual string Name
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual string Description
        {
            get
            {
                return string.Empty;
            }
        }

        public virtual int CompletedActions
        {
            get
            {
                return 0;
            }
        }

        public virtual Texture Texture
        {
            get
            {
                return null;
            }
        }

        public virtual bool IsTaken
        {
            get
            {
                return this.CompletedStateCount == this.TotalStates;
            }
        }

        public virtual bool IsShow
        {
            get
            {
                return !this.IsTaken;
            }
        }

        public virtual bool CanGetBonus
        {
            get
            {
                // The bonus is claimable when it is not yet taken and progress has reached the
                // current target. For example, 10 completed actions against a target of 10 gives
                // true, while 9 gives false.
                return !this.IsTaken && !(this.CompletedActions < this.CurrentState.ActionsCountToDo);
            }
        }

        public int TotalStates
        {
            get
            {
                return this.States.Count;
            }
        }

        public int CompletedStateCount
        {
            get
            {
                return this.completedStateCount;
            }
        }

        abstract public FreeBonus FreeBonus
        {
            get;
        }

        abstract public List<FreeBonusState> States
        {
            get;
        }

        public FreeBonusState CurrentState
        {
            get
            {
                return this.States[this.CurrentStateIndex];
            }
        }

        private int CurrentStateIndex
        {
            get
            {
                // Points at the next unclaimed state, or at the last state once all are claimed,
                // so CurrentState stays valid after completion. With 3 states and 3 completed,
                // index 2 is used.
                return this.CompletedStateCount < this.TotalStates ? this.CompletedStateCount : this.CompletedStateCount - 1;
            }
        }

        public void ResetBonus(int completedStateCount = 0)
        {
            this.SetCompletedStateCount(completedStateCount, true);
        }

        public void SetCompletedStateCount(int count, bool saveCompletedStateInProfile = true)
        {
            // Counts above TotalStates are ignored: nothing is changed or saved.
            if (count <= this.TotalStates)
            {
                this.completedStateCount = count;
                if (saveCompletedStateInProfile)
                {
                    SaveCompletedStateInProfile(this.FreeBonus, count);
                }
            }
        }

        public static void SaveCompletedStateInProfile(FreeBonus bonus, int complitedStateCount)
        {
            // The stored string holds one count for each entry of Profile.Pilot.FreeBonuses, by
            // position, each followed by ';', so Split yields a trailing empty element.
            string[] splitWord = Profile.Pilot.FreeBonusesState.Split(new[] { ';' });
            string result = string.Empty;
            for (int i = 0; i < Profile.Pilot.FreeBonuses.Count; i++)
            {
                // Positions beyond what the stored string holds are written as 0. For example, a
                // stored "2;0;1;" with five bonuses, where the second is updated to 3, becomes
                // "2;3;1;0;0;".
                if (i < splitWord.Length - 1)
                {
                    result += bonus == Profile.Pilot.FreeBonuses[i].FreeBonus ? complitedStateCount.ToString() + ";" : splitWord[i] + ";";
                }
                else
                {
                    result += bonus == Profile.Pilot.FreeBonuses[i].FreeBonus ? complitedStateCount.ToString() + ";" : "0;";
                }
            }

            Profile.Pilot.FreeBonusesState = result;
        }
    }
}
