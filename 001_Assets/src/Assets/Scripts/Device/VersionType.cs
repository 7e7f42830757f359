namespace Assets.Scripts.Device
{
	/// <summary>
	/// The edition of the game: the bundle it was built as, or the one the player has unlocked.
	/// Its lower-case name is part of the store product identifiers.
	/// </summary>
	public enum VersionType
	{
		Lite = 0,
		Default = 1,
		Hd = 2
	}
}
