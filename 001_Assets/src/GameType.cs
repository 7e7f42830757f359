/// <summary>
/// The kind of game being played: an online or training deathmatch, or a single-player mission. The
/// number is sent to the other players of a room, so the values are fixed.
/// </summary>
public enum GameType
{
	Deathmatch = 0,
	Mission = 1
}
