/*
 * One auto-aiming rocket launch recorded in a frame, with its target and sending user.
 */
namespace Assets.Scripts.Utils.GameVideo
{
	public class AutoAimingRocketFrameData
	{
		public AutoAimingRocketFrameData()
		{
		}

		public int Id { get; set; }
		public int TargetUserId { get; set; }
		public int SentUserId { get; set; }
	} 
}
