using System;
using System.Collections.Generic;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.Network;
using Plugins.GameCenter.Web;
using Plugins.Tournament;
using TournamentUtils.Models;
using UnityEngine;

/// <summary>
/// The tournament screen (NGUI) over the main menu. Show opens it and loads the server's time
/// and the tournaments, selecting the one the pilot plays in, else the first; Hide closes it.
/// The screen (prefab "GUI/Prefabs/Tournament Main") holds the selected tournament's details
/// ("Tournament View Info"), the registration button, and a side panel with the players list
/// ("Players") or the tree of games ("Tree", one "Tournament Tree Game" button per game, which
/// opens the game's results in a "Tournament View Game Result" panel, or plays the pilot's game).
/// </summary>
public class GuiTournamentMain : MonoBehaviour
{
	private const string MainPrefab = "GUI/Prefabs/Tournament Main";
	private const string TreeGamePrefab = "GUI/Prefabs/Tournament Tree Game";
	private const string GameResultPrefab = "GUI/Prefabs/Tournament View Game Result";

	private static GuiTournamentMain instance;

	private GuiTournamentViewInfo viewInfo;
	private GameObject viewGameResult;

	public static void Show()
	{
		if (instance == null)
		{
			instance = ((GameObject)Instantiate(Resources.Load(MainPrefab))).GetComponent<GuiTournamentMain>();
		}
		instance.gameObject.SetActive(true);
		instance.ShowSidePanel(GuiTournamentViewState.Info);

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
	/// Shows the tournament's players (numbered, by name) or its tree of games (by round, the
	/// final last) beside its details.
	/// </summary>
	public void LoadTournamentInfo(Tournament tournament, GuiTournamentViewState viewState)
	{
		ShowSidePanel(viewState);
		if (viewState == GuiTournamentViewState.Players)
		{
			var names = new List<string>();
			if (tournament.Players != null)
			{
				foreach (TournamentPlayer player in tournament.Players)
				{
					names.Add(player.PilotName);
				}
			}
			names.Sort(string.CompareOrdinal);
			for (int i = 0; i < names.Count; i++)
			{
				names[i] = string.Format("{0}. {1}", i + 1, names[i]);
			}
			GuiTournamentLocalizer.LocalizeLabel(transform.FindChild("Players/Label Players").GetComponent<UILabel>(), string.Join("\n", names.ToArray()));
		}
		else if (viewState == GuiTournamentViewState.Tree)
		{
			LoadTree(tournament);
		}
	}

	protected void Awake()
	{
		viewInfo = transform.FindChild("Tournament View Info").GetComponent<GuiTournamentViewInfo>();
		GuiTournamentLocalizer.LocalizeLabel(transform.FindChild("Button Register/Label").GetComponent<UILabel>(), LocalizationKey.Join);
		transform.FindChild("Button Register").GetComponent<ButtonBehavior>().ButtonClickEvent += OnButtonRegisterClick;
	}

	private void OnTournamentsLoaded()
	{
		Tournament selected = GuiTournamentUpdater.CurrentTournament;
		if (selected == null && GuiTournamentUpdater.Tournaments.Count > 0)
		{
			selected = GuiTournamentUpdater.Tournaments[0];
		}
		GuiTournamentUpdater.Instance.SelectedTournament = selected;
		if (selected != null)
		{
			viewInfo.LoadTournament(selected, this);
			viewInfo.SelectTournament();
		}
		UpdateRegisterButton();
	}

	/// <summary>
	/// Registration is offered while the selected tournament takes players, the pilot meets its
	/// entry rules (the fee apart) and is not in a tournament yet.
	/// </summary>
	private void UpdateRegisterButton()
	{
		Tournament selected = GuiTournamentUpdater.Instance.SelectedTournament;
		transform.FindChild("Button Register").gameObject.SetActive(selected != null && selected.Status == TournamentStatus.Created
			&& GuiTournamentViewInfo.CheckAllRequirements(selected.Requirements, false) && GuiTournamentUpdater.CurrentTournament == null);
	}

	/// <summary>
	/// Without enough gold for the fee the shortfall is shown with the offer to top up; the fee is
	/// taken once the server has registered the pilot.
	/// </summary>
	private void OnButtonRegisterClick(object sender, EventArgs e)
	{
		Tournament tournament = GuiTournamentUpdater.Instance.SelectedTournament;
		int price = (int)tournament.Requirements.Price.GetValueOrDefault();
		if (!GuiTournamentViewInfo.CheckPrice(price))
		{
			GuiTournamentViewInfo.ShowNotEnoughMoneyMessage(true, price);
			return;
		}

		TournamentRequests.RegisterUser(tournament.Id, Profile.UserId, Profile.Pilot.Name, delegate(WwwRequest request, string result)
		{
			if (request.HasError || JsonUtils.DeserializeJsonBase<Tournament>(result).HasError)
			{
				Logger.lol("RegisterUser failed: " + (request.HasError ? request.Error : result));
				return;
			}
			Profile.Pilot.Gold -= price;
			Profile.Pilot.LastTournamentCost = price;
			NetworkManager.LogMoney(Enums.MoneyHistoryType.Income, "Tournament" + tournament.Id, -price, true);
			PlayerProfileHelper.StoreProfile(false);
			GuiTournamentUpdater.LoadTournaments(OnTournamentsLoaded);
		});
	}

	private void ShowSidePanel(GuiTournamentViewState viewState)
	{
		transform.FindChild("Players").gameObject.SetActive(viewState == GuiTournamentViewState.Players);
		transform.FindChild("Tree").gameObject.SetActive(viewState == GuiTournamentViewState.Tree);
		if (viewGameResult != null)
		{
			Destroy(viewGameResult);
		}
	}

	private void LoadTree(Tournament tournament)
	{
		Transform grid = transform.FindChild("Tree/Games Grid");
		for (int i = grid.childCount - 1; i >= 0; i--)
		{
			Transform old = grid.GetChild(i);
			old.parent = null;
			Destroy(old.gameObject);
		}

		var games = new List<TournamentGame>(tournament.Games ?? new List<TournamentGame>());
		games.Sort((g1, g2) => g1.RoundLevel != g2.RoundLevel ? g2.RoundLevel - g1.RoundLevel : g1.Id - g2.Id);
		foreach (TournamentGame game in games)
		{
			TournamentGame shown = game;
			var item = (GameObject)Instantiate(Resources.Load(TreeGamePrefab));
			item.name = "Game " + game.Id;
			item.transform.parent = grid;
			var names = new List<string>();
			foreach (TournamentPlayer player in game.Players ?? new List<TournamentPlayer>())
			{
				names.Add(player.PilotName);
			}
			GuiTournamentLocalizer.LocalizeLabel(item.transform.FindChild("Label").GetComponent<UILabel>(), string.Join(", ", names.ToArray()));
			item.GetComponent<ButtonBehavior>().ButtonClickEvent += delegate { ShowGame(tournament, shown); };
		}
		grid.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// The pilot's own game of the tournament he plays in, not finished yet, is played; any other
	/// game shows its players or results.
	/// </summary>
	private void ShowGame(Tournament tournament, TournamentGame game)
	{
		Tournament current = GuiTournamentUpdater.CurrentTournament;
		if (current != null && current.Id == tournament.Id && game.Status != TournamentGameStatus.Finished
			&& game.Players != null && game.Players.Exists(player => player.UserId == Profile.UserId))
		{
			PhotonNetworkManager.JoinTournamentGame(game);
			return;
		}
		if (viewGameResult != null)
		{
			Destroy(viewGameResult);
		}
		viewGameResult = (GameObject)Instantiate(Resources.Load(GameResultPrefab));
		viewGameResult.name = "Tournament View Game Result";
		viewGameResult.transform.parent = transform;
		viewGameResult.GetComponent<GuiTournamentViewGameResult>().LoadTournamentGame(game);
	}
}
