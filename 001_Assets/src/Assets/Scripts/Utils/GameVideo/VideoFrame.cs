/*
 * One captured moment of a replay, holding helicopter snapshots, messages, explosions, rocket
 * launches and an optional rating string; the constructor gives each list an empty instance so
 * collectors can add to it at once.
 */
using System.Collections.Generic;
using Assets.Scripts.World.Players;

namespace Assets.Scripts.Utils.GameVideo
{
	public class VideoFrame
	{
		public VideoFrame()
		{
			HelicopterFrameDatas = new List<HelicopterFrameData>();
			FrameMessages = new List<MessageFrameData>();
			FrameExplosions = new List<ExplosionFrameData>();
		    StartedAutoAimingRockets = new List<AutoAimingRocketFrameData>();
		}

		public List<ExplosionFrameData> FrameExplosions { get; set; }

		public List<MessageFrameData> FrameMessages { get; set; }

		public string FrameRating { get; set; }

		public List<HelicopterFrameData> HelicopterFrameDatas { get; set; }

        public List<AutoAimingRocketFrameData> StartedAutoAimingRockets { get; set; }

		/// <summary>
		/// Parses FrameRating through PlayersRating.GetRatingTable; the recorder sets that string
		/// only on frames where a rating was published.
		/// </summary>
		public Dictionary<int, float> GetRatingTable()
		{
			return PlayersRating.GetRatingTable(FrameRating);
		}
	}
}
