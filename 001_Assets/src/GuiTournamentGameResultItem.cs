using System.Globalization;
using TournamentUtils.Models;
using UnityEngine;

/// <summary>
/// One row of a tournament game's list (the prefab "GUI/Prefabs/Tournament Game Result Item"):
/// the number or place, the pilot's name and, once the game is played, the rating. Its labels are
/// the children "Label Number", "Label Name" and "Label Rating".
/// </summary>
public class GuiTournamentGameResultItem : MonoBehaviour
{
	/// <summary>
	/// A player of a game not played yet, numbered in the list's order.
	/// </summary>
	public void LoadUnknowResult(TournamentPlayer player, int number)
	{
		SetLabels(number.ToString(CultureInfo.InvariantCulture), player.PilotName, string.Empty);
	}

	/// <summary>
	/// A played game's result: the place, the pilot (looked up among the game's players) and the
	/// rating.
	/// </summary>
	public void LoadResult(TournamentGame game, TournamentGameResult result)
	{
		TournamentPlayer player = game.Players == null ? null : game.Players.Find(p => p.UserId == result.UserId);
		SetLabels(result.Place.ToString(CultureInfo.InvariantCulture), player == null ? string.Empty : player.PilotName, result.Rating.ToString("0", CultureInfo.InvariantCulture));
	}

	private void SetLabels(string number, string pilotName, string rating)
	{
		GuiTournamentLocalizer.LocalizeLabel(transform.FindChild("Label Number").GetComponent<UILabel>(), number);
		GuiTournamentLocalizer.LocalizeLabel(transform.FindChild("Label Name").GetComponent<UILabel>(), pilotName);
		GuiTournamentLocalizer.LocalizeLabel(transform.FindChild("Label Rating").GetComponent<UILabel>(), rating);
	}
}
