/// <summary>
/// The tournament news the main menu shows: the tournament's status icon, the time left, and
/// the promotion banner's text under the logo. They keep what the tournament code sets; until
/// then there is no tournament and no banner.
/// </summary>
public static class GuiMenuTournamentNotification
{
	public enum TournamentStatus
	{
		Empty,
		New,
		CanRegister,
		Anounced,
		Playing,
		Finished
	}

	public static TournamentStatus TournamentStatusToDraw { get; set; }

	public static string TournamentTimeLeft { get; set; }

	/// <summary>The promotion banner's text; empty hides the banner.</summary>
	public static string AkcijaMessage { get; set; }
}
