/*
 * First line of a replay file, written as JSON before any frame block: frame rate, map, player
 * table and protocol version.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Utils.GameVideo
{
	public class VideoHeader
    {
        public VideoHeader()
        {

        }

        public int Framerate { get; set; }

        public Level Map { get; set; }

        public Dictionary<string, string> Players { get; set; }

        public int ProtocolVersion { get; set; }
    }
}
