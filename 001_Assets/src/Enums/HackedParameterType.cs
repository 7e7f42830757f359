namespace Enums
{
	/// <summary>
	/// The kind of a tampered value reported to the game server (NetworkManager.LogHackedParameter).
	/// </summary>
	public enum HackedParameterType
	{
		TimeScale = 0
	}
}
