using Assets.Scripts.Localization;

/// <summary>
/// Puts text on the tournament panels' labels: a server text as it is, or the text of a key.
/// </summary>
public static class GuiTournamentLocalizer
{
	public static void LocalizeLabel(UILabel label, string text)
	{
		label.text = text;
	}

	public static void LocalizeLabel(UILabel label, LocalizationKey key)
	{
		label.text = LocalizationManager.ToLocalizedString(key);
	}
}
