using System;
using System.Collections.Generic;
using Assets.Scripts.GuiMenu;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.Network;
using Plugins.GameCenter.Web;
using Plugins.Tournament;
using TournamentUtils.Models;
using UnityEngine;

/// <summary>
/// The tournament screen (NGUI) over the main menu. Show opens it and loads the server's time
/// and the tournaments, selecting the one selected before, else the one the pilot plays in, else
/// the first; Hide closes it, and its back button and Escape go back to the main menu.
/// The screen (prefab "GUI/Prefabs/Tournament Main") holds the list of tournaments ("Tournaments
/// Grid", a button each, which selects it), the selected tournament's details ("Tournament View
/// Info"), the registration button, and a side panel with the players list ("Players") or the
/// tree of games ("Tree", a button per game, which opens the game's results in a "Tournament View
/// Game Result" panel, or plays the pilot's game).
/// </summary>
public class GuiTournamentMain : MonoBehaviour
{
	private const string MainPrefab = "GUI/Prefabs/Tournament Main";
	private const string ButtonPrefab = "GUI/Prefabs/Tournament Button";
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

	/// <summary>Whether the screen is up; the menu under it takes no clicks or keys then.</summary>
	public static bool IsShown
	{
		get { return instance != null && instance.gameObject.activeSelf; }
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
		GuiTournamentLocalizer.LocalizeLabel(transform.FindChild("Button Back/Label").GetComponent<UILabel>(), LocalizationKey.Back);
		transform.FindChild("Button Back").GetComponent<ButtonBehavior>().ButtonClickEvent += delegate { Back(); };
	}

	protected void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Back();
		}
	}

	/// <summary>
	/// Back to the main menu: the screen closes, the logo comes back and the camera turns to the
	/// main menu, undoing what the main menu's Tournaments button did.
	/// </summary>
	private static void Back()
	{
		Hide();
		AnimationManager.LogoFadeIn();
		GuiMenuCameraHelper.AnimateCameraRotationTo(GameDialog.MainMenu, AnimationManager.AnimationDurationToSwitchMenuDialogs);
	}

	private void OnTournamentsLoaded()
	{
		Tournament previous = GuiTournamentUpdater.Instance.SelectedTournament;
		Tournament selected = null;
		Transform grid = ClearGrid("Tournaments Grid");
		foreach (Tournament tournament in GuiTournamentUpdater.Tournaments)
		{
			Tournament shown = tournament;
			AddGridButton(grid, "Tournament " + tournament.Id, tournament.Name, delegate { SelectTournament(shown); });
			if (previous != null && tournament.Id == previous.Id)
			{
				selected = tournament;
			}
		}
		grid.GetComponent<UIGrid>().Reposition();
		if (selected == null)
		{
			selected = GuiTournamentUpdater.CurrentTournament;
		}
		if (selected == null && GuiTournamentUpdater.Tournaments.Count > 0)
		{
			selected = GuiTournamentUpdater.Tournaments[0];
		}
		SelectTournament(selected);
	}

	private void SelectTournament(Tournament tournament)
	{
		ShowSidePanel(GuiTournamentViewState.Info);
		GuiTournamentUpdater.Instance.SelectedTournament = tournament;
		if (tournament != null)
		{
			viewInfo.LoadTournament(tournament, this);
			viewInfo.SelectTournament();
		}
		UpdateRegisterButton();
	}

	/// <summary>
	/// Registration is offered while the pilot may join the selected tournament.
	/// </summary>
	private void UpdateRegisterButton()
	{
		Tournament selected = GuiTournamentUpdater.Instance.SelectedTournament;
		transform.FindChild("Button Register").gameObject.SetActive(selected != null && GuiTournamentUpdater.CanJoin(selected));
	}

	/// <summary>
	/// Without enough gold for the fee the shortfall is shown with the offer to top up; the fee is
	/// taken once the server has registered the pilot. A refusal of the server is shown as it
	/// gives it; a request that got no answer as no network.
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
			Tournament registered = JsonUtils.DeserializeJsonBase<Tournament>(result);
			if (request.HasError || registered.HasError)
			{
				Logger.Log("RegisterUser failed: " + (request.HasError ? request.Error : result));
				GuiTournamentMessage.Instance.ShowOk(request.HasError ? LocalizationManager.ToLocalizedString(LocalizationKey.NoNetwork) : registered.Error);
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
		Transform grid = ClearGrid("Tree/Games Grid");
		var games = new List<TournamentGame>(tournament.Games ?? new List<TournamentGame>());
		games.Sort((g1, g2) => g1.RoundLevel != g2.RoundLevel ? g2.RoundLevel - g1.RoundLevel : g1.Id - g2.Id);
		foreach (TournamentGame game in games)
		{
			TournamentGame shown = game;
			var names = new List<string>();
			foreach (TournamentPlayer player in game.Players ?? new List<TournamentPlayer>())
			{
				names.Add(player.PilotName);
			}
			AddGridButton(grid, "Game " + game.Id, string.Join(", ", names.ToArray()), delegate { ShowGame(tournament, shown); });
		}
		grid.GetComponent<UIGrid>().Reposition();
	}

	private Transform ClearGrid(string path)
	{
		Transform grid = transform.FindChild(path);
		for (int i = grid.childCount - 1; i >= 0; i--)
		{
			Transform old = grid.GetChild(i);
			old.parent = null;
			Destroy(old.gameObject);
		}
		return grid;
	}

	private static void AddGridButton(Transform grid, string name, string text, EventHandler onClick)
	{
		var item = (GameObject)Instantiate(Resources.Load(ButtonPrefab));
		item.name = name;
		item.transform.parent = grid;
		GuiTournamentLocalizer.LocalizeLabel(item.transform.FindChild("Label").GetComponent<UILabel>(), text);
		item.GetComponent<ButtonBehavior>().ButtonClickEvent += onClick;
	}

	/// <summary>
	/// The pilot's own game of the tournament he plays in, not finished yet, is played; any other
	/// game shows its players or results.
	/// </summary>
	private void ShowGame(Tournament tournament, TournamentGame game)
	{
		Tournament current = GuiTournamentUpdater.CurrentTournament;
		if (current != null && current.Id == tournament.Id && game.Status != TournamentGameStatus.Finished && GuiTournamentUpdater.IsPilotAmong(game.Players))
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
