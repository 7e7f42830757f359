using System;

/// <summary>
/// The tournament news the main menu shows: the tournament's status icon, the time left, and
/// the promotion banner's text under the logo. GuiTournamentUpdater sets them each time it loads
/// the tournaments; until then there is no tournament and no banner.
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

	/// <summary>When the pilot's next tournament game starts (server time, UTC); null when none.</summary>
	public static DateTime? NextStartTime { get; set; }

	/// <summary>
	/// The time left until NextStartTime, in whole minutes rounded up (e.g. "1h 05m", "3m"); empty
	/// when there is none or it has come.
	/// </summary>
	public static string TournamentTimeLeft
	{
		get
		{
			if (NextStartTime == null)
			{
				return string.Empty;
			}
			DateTime serverNow = DateTime.UtcNow - TimeSpan.FromMilliseconds(GuiTournamentUpdater.TimeOffset);
			int minutes = (int)Math.Ceiling((DateTime.SpecifyKind(NextStartTime.Value, DateTimeKind.Utc) - serverNow).TotalMinutes);
			return minutes > 0 ? MoneyHelper.GetFormattedTimeHourMinutesString(minutes * 60, minutes >= 60, true, false) : string.Empty;
		}
	}

	/// <summary>The promotion banner's text; empty hides the banner.</summary>
	public static string AkcijaMessage { get; set; }
}
