/*
 * Carries one player's round outcome as settable auto-properties with no logic or validation,
 * covering counters, experience, money, rank, team, color and user identifiers. Each property
 * keeps its type's default until something assigns it.
 */
using UnityEngine;

using Assets.Resources.Objects.Helicopters.Scripts;


namespace Irrelevant.Assets.Scripts.World.Players
{
    public class RoundResult
    {
        public int DeathCount
        {
            get;
            set;
        }
        public float Experience
        {
            get;
            set;
        }
        public int HitCount
        {
            get;
            set;
        }
        public int Money
        {
            get;
            set;
        }
        /// <summary>
        /// Nullable, so a result can carry no helicopter model at all; it stays null unless set.
        /// </summary>
        public HelicopterModelType? HelicopterModel
        {
            get;
            set;
        }
        public Rank Rank
        {
            get;
            set;
        }
        public Team Team
        {
            get;
            set;
        }
        public Color UserColor
        {
            get;
            set;
        }
        public string UserName
        {
            get;
            set;
        }
        /// <summary>
        /// Defaults to zero when never assigned, as GameCenterUserId does, while FacebookUserId
        /// defaults to null.
        /// </summary>
        public int ProfileUserId 
        { 
            get; 
            set; 
        }
        public string FacebookUserId
        {
            get;
            set;
        }
        public int GameCenterUserId
        {
            get;
            set;
        }
    }
}
