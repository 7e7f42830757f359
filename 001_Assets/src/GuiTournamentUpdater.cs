using System;
using System.Collections.Generic;
using Assets.Scripts.GuiMenu;
using Newtonsoft.Json;
using Plugins.GameCenter.Web;
using Plugins.Tournament;
using TournamentUtils.Models;

/// <summary>
/// Keeps the tournament data from the tournament service: the list of tournaments, the one the
/// tournament screen has selected (reloaded on demand, SelectedTournamentLoaded tells when), the
/// one the pilot is registered in, and the offset of this machine's clock from the server's. Each
/// load of the list sets the main menu's tournament news (GuiMenuTournamentNotification).
/// </summary>
public class GuiTournamentUpdater
{
	private static GuiTournamentUpdater instance;

	public event Action<object> SelectedTournamentLoaded;

	public static GuiTournamentUpdater Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GuiTournamentUpdater();
			}
			return instance;
		}
	}

	/// <summary>
	/// The tournaments the service listed last (empty before the first load).
	/// </summary>
	public static List<Tournament> Tournaments { get; private set; }

	/// <summary>
	/// The tournament the pilot is registered in and that is not over, one under way before one
	/// that has not started; null when none.
	/// </summary>
	public static Tournament CurrentTournament { get; private set; }

	/// <summary>
	/// This machine's clock less the server's, in milliseconds.
	/// </summary>
	public static double TimeOffset { get; private set; }

	/// <summary>
	/// The tournament shown by the tournament screen.
	/// </summary>
	public Tournament SelectedTournament { get; set; }

	static GuiTournamentUpdater()
	{
		Tournaments = new List<Tournament>();
	}

	/// <summary>
	/// Reloads the selected tournament; SelectedTournamentLoaded is raised with the fresh data.
	/// </summary>
	public static void LoadSelectedTournamentInfo()
	{
		Tournament selected = Instance.SelectedTournament;
		if (selected == null)
		{
			return;
		}

		TournamentRequests.GetTournament(selected.Id, delegate(WwwRequest sender, string result)
		{
			Tournament tournament = ReadTournament(sender, result);
			if (tournament == null)
			{
				return;
			}

			Instance.SelectedTournament = tournament;
			UpdateCurrentTournament(tournament);
			Action<object> handler = Instance.SelectedTournamentLoaded;
			if (handler != null)
			{
				handler(Instance);
			}
		});
	}

	/// <summary>
	/// Loads the list of tournaments; onLoaded runs when it has arrived.
	/// </summary>
	public static void LoadTournaments(Action onLoaded)
	{
		TournamentRequests.GetTournaments(delegate(WwwRequest sender, string result)
		{
			if (sender.HasError)
			{
				Logger.Log("GetTournaments failed: " + sender.Error);
				return;
			}

			Tournaments = JsonUtils.DeserializeJsonList<Tournament>(result);
			CurrentTournament = null;
			foreach (Tournament tournament in Tournaments)
			{
				UpdateCurrentTournament(tournament);
			}
			UpdateNotification();
			if (onLoaded != null)
			{
				onLoaded();
			}
		});
	}

	/// <summary>
	/// Asks the server's time and keeps the offset of this machine's clock from it.
	/// </summary>
	public static void LoadServerTime()
	{
		TournamentRequests.GetServerUtcDateTime(delegate(WwwRequest sender, string result)
		{
			if (sender.HasError)
			{
				Logger.Log("GetServerUtcDateTime failed: " + sender.Error);
				return;
			}

			DateTime serverTime = DateTime.SpecifyKind(JsonConvert.DeserializeObject<DateTime>(result), DateTimeKind.Utc);
			TimeOffset = (DateTime.UtcNow - serverTime).TotalMilliseconds;
		});
	}

	private static Tournament ReadTournament(WwwRequest sender, string result)
	{
		if (sender.HasError)
		{
			Logger.Log("GetTournament failed: " + sender.Error);
			return null;
		}

		Tournament tournament = JsonUtils.DeserializeJsonBase<Tournament>(result);
		if (tournament.HasError)
		{
			Logger.Log("GetTournament: " + tournament.Error);
			return null;
		}
		return tournament;
	}

	/// <summary>
	/// Whether the tournament takes players, the pilot meets its entry rules (the fee apart) and
	/// is not among its players yet.
	/// </summary>
	public static bool CanJoin(Tournament tournament)
	{
		return tournament.Status == TournamentStatus.Created && GuiTournamentViewInfo.CheckAllRequirements(tournament.Requirements, false) && !IsPilotAmong(tournament.Players);
	}

	/// <summary>
	/// Whether the pilot is among the players (of a tournament or a game); not when there are none.
	/// </summary>
	public static bool IsPilotAmong(List<TournamentPlayer> players)
	{
		return players != null && players.Exists(player => player.UserId == Profile.UserId);
	}

	/// <summary>
	/// Takes the tournament as the current one when the pilot plays in it (unless the current one
	/// is under way and this one is not), and drops the current one when fresh data shows the
	/// pilot no longer does.
	/// </summary>
	private static void UpdateCurrentTournament(Tournament tournament)
	{
		bool isPlaying = (tournament.Status == TournamentStatus.Created || tournament.Status == TournamentStatus.Active) && IsPilotAmong(tournament.Players);
		if (isPlaying)
		{
			if (CurrentTournament == null || CurrentTournament.Id == tournament.Id || tournament.Status == TournamentStatus.Active)
			{
				CurrentTournament = tournament;
			}
		}
		else if (CurrentTournament != null && CurrentTournament.Id == tournament.Id)
		{
			CurrentTournament = null;
		}
	}

	/// <summary>
	/// The main menu's news: the pilot's tournament under way (Playing) or not started yet
	/// (Anounced), counting down to the pilot's next game in it, else to its start; else a
	/// tournament the pilot may join (CanRegister); else Finished when one is over; else none. The
	/// promotion banner names the first tournament the pilot may join.
	/// </summary>
	private static void UpdateNotification()
	{
		string banner = string.Empty;
		bool anyFinished = false;
		foreach (Tournament tournament in Tournaments)
		{
			anyFinished = anyFinished || tournament.Status == TournamentStatus.Finished;
			if (banner.Length == 0 && CanJoin(tournament))
			{
				banner = tournament.Name;
			}
		}

		DateTime? nextStart = null;
		if (CurrentTournament != null)
		{
			GuiMenuTournamentNotification.TournamentStatusToDraw = CurrentTournament.Status == TournamentStatus.Active ? GuiMenuTournamentNotification.TournamentStatus.Playing : GuiMenuTournamentNotification.TournamentStatus.Anounced;
			foreach (TournamentGame game in CurrentTournament.Games ?? new List<TournamentGame>())
			{
				if (game.Status != TournamentGameStatus.Finished && IsPilotAmong(game.Players) && (nextStart == null || game.StartTime < nextStart.Value))
				{
					nextStart = game.StartTime;
				}
			}
			nextStart = nextStart ?? CurrentTournament.StartTime;
		}
		else if (banner.Length > 0)
		{
			GuiMenuTournamentNotification.TournamentStatusToDraw = GuiMenuTournamentNotification.TournamentStatus.CanRegister;
		}
		else
		{
			GuiMenuTournamentNotification.TournamentStatusToDraw = anyFinished ? GuiMenuTournamentNotification.TournamentStatus.Finished : GuiMenuTournamentNotification.TournamentStatus.Empty;
		}
		GuiMenuTournamentNotification.NextStartTime = nextStart;

		if (GuiMenuTournamentNotification.AkcijaMessage != banner)
		{
			GuiMenuTournamentNotification.AkcijaMessage = banner;
			if (banner.Length > 0)
			{
				AnimationManager.AkcijaFadeIn();
			}
			else
			{
				AnimationManager.AkcijaFadeOut();
			}
		}
	}
}
