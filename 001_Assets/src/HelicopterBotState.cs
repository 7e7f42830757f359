/// <summary>
/// What a bot (HelicopterAI) does: hunt and fight its opponents, or hover where it is (a training
/// target).
/// </summary>
public enum HelicopterBotState
{
	Attack,
	Wait
}
