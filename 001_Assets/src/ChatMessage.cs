/// <summary>One line of the in-game chat: who sent it and what it says.</summary>
public class ChatMessage
{
	public int UserId;
	public string Message;
}
