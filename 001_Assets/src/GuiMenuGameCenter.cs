/// <summary>
/// The friends screen's counters that the main menu shows on its badge. The screen itself is
/// not in this code; the counters keep what is set (none until then).
/// </summary>
public static class GuiMenuGameCenter
{
	public static int UnreadCommandsCount { get; set; }

	public static int UnreadMessagesCount { get; set; }

	public static int FriendRequestsCount { get; set; }
}
