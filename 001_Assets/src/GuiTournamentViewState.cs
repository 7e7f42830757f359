/// <summary>
/// What the tournament screen shows of a tournament: its details, its players, or its tree of
/// games.
/// </summary>
public enum GuiTournamentViewState
{
	Info,
	Players,
	Tree
}
