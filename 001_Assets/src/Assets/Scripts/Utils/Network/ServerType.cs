namespace Assets.Scripts.Utils.Network
{
	/// <summary>
	/// The kind of Photon game joined: the general rooms anyone is matched into, a room a player
	/// made (a personal server, maybe with an entry fee), or a game of the game-hub's own servers.
	/// </summary>
	public enum ServerType
	{
		General,
		Personal,
		GameCenter
	}
}
