namespace Assets.Scripts.World.Players
{
	/// <summary>
	/// The kind of a kill-feed message (recorded in a replay with its parameters, MessageFrameData):
	/// a pilot crashed, or a pilot shot down another.
	/// </summary>
	public enum GuiMessageType
	{
		UserCrashed,
		UserHit
	}
}
