/// <summary>
/// A player's side. Undefined is everyone against everyone (and the default of a new player); the
/// number is sent to the other players of a room and a mission actor's faction is cast to it, so the
/// values are fixed.
/// </summary>
public enum Team
{
	Undefined = 0,
	Team1 = 1,
	Team2 = 2
}
