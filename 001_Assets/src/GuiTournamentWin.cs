using System;

/// <summary>
/// The tournament prizes: the gold a place of a round wins.
/// </summary>
public static class GuiTournamentWin
{
	/// <summary>
	/// The gold the place of the round (1 the final, 2 the semifinal, ...) wins in a tournament of
	/// that entry price and number of registered players.
	/// </summary>
	public static int GetGoldByRound(int roundLevel, int place, int price, int registeredPlayers = 0)
	{
		throw new NotImplementedException("issue 9: the tournament prize table (gold by round, place, entry price and players)");
	}
}
