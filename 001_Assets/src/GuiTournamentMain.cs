using System;
using TournamentUtils.Models;
using UnityEngine;

/// <summary>
/// The tournament screen (NGUI) over the main menu. Show opens it and loads the server's time
/// and the tournaments, selecting the one the pilot plays in, else the first; Hide closes it.
/// </summary>
public class GuiTournamentMain : MonoBehaviour
{
	private static GuiTournamentMain instance;

	/// <summary>
	/// What the screen shows of the selected tournament.
	/// </summary>
	public GuiTournamentViewState ViewState { get; private set; }

	public static void Show()
	{
		if (instance == null)
		{
			instance = new GameObject("GuiTournamentMain").AddComponent<GuiTournamentMain>();
		}
		instance.ViewState = GuiTournamentViewState.Info;
		instance.gameObject.SetActive(true);

		GuiTournamentUpdater.LoadServerTime();
		GuiTournamentUpdater.LoadTournaments(instance.OnTournamentsLoaded);
	}

	public static void Hide()
	{
		if (instance != null)
		{
			instance.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the tournament's players or its tree of games.
	/// </summary>
	public void LoadTournamentInfo(Tournament tournament, GuiTournamentViewState viewState)
	{
		throw new NotImplementedException("issue 9: the tournament screen's players list and tree of games");
	}

	private void OnTournamentsLoaded()
	{
		Tournament selected = GuiTournamentUpdater.CurrentTournament;
		if (selected == null && GuiTournamentUpdater.Tournaments.Count > 0)
		{
			selected = GuiTournamentUpdater.Tournaments[0];
		}
		GuiTournamentUpdater.Instance.SelectedTournament = selected;
	}
}
