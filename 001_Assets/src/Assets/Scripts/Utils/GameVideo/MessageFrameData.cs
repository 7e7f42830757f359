/*
 * One GUI message raised during a captured frame: its message type and its string parameters.
 */
using Assets.Scripts.World.Players;

namespace Assets.Scripts.Utils.GameVideo
{
	public class MessageFrameData
	{
		public MessageFrameData()
		{
		}

		public string[] MessageParams { get; set; }
		
		public GuiMessageType MessageType { get; set; }
	}
}
