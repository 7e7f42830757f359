/// <summary>
/// The tournament prizes: the gold a place of a round wins. The entry fees make the pot (the fee
/// times the registered players, at least one full game of six); the final's winner takes half
/// of it, the runner-up 30%, and the third of the semifinal 20%. Other places win nothing.
/// </summary>
public static class GuiTournamentWin
{
	private const int PlayersInGame = 6;

	/// <summary>
	/// The gold the place of the round (1 the final, 2 the semifinal, ...) wins in a tournament of
	/// that entry price and number of registered players. Example: fee 10 and 20 players make a
	/// pot of 200: the winner gets 100, the runner-up 60, the semifinal's third 40.
	/// </summary>
	public static int GetGoldByRound(int roundLevel, int place, int price, int registeredPlayers = 0)
	{
		int pot = price * (registeredPlayers > PlayersInGame ? registeredPlayers : PlayersInGame);
		if (roundLevel == 1 && place == 1)
		{
			return pot * 50 / 100;
		}
		if (roundLevel == 1 && place == 2)
		{
			return pot * 30 / 100;
		}
		if (roundLevel == 2 && place == 3)
		{
			return pot * 20 / 100;
		}
		return 0;
	}
}
