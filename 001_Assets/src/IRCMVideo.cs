using System.Collections.Generic;

/// <summary>
/// A decoy (IRCM) in a replay, fired by the helicopter OwnerId. While it is in ActiveIRCM it can
/// draw one replayed homing missile aimed at its owner (RocketWithAutoAimingVideo takes it from
/// the list): one already flying when the decoy appears, or the next one fired.
/// </summary>
public class IRCMVideo : UnityBehaviour
{
	public static readonly List<IRCMVideo> ActiveIRCM = new List<IRCMVideo>();

	public int OwnerId { get; set; }

	protected override void Start()
	{
		ActiveIRCM.Add(this);
		RocketWithAutoAimingVideo.SetIRCM(this);
	}

	protected void OnDestroy()
	{
		ActiveIRCM.Remove(this);
	}
}
