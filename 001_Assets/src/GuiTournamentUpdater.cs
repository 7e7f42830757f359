using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Plugins.GameCenter.Web;
using Plugins.Tournament;
using TournamentUtils.Models;

/// <summary>
/// Keeps the tournament data from the tournament service: the list of tournaments, the one the
/// tournament screen has selected (reloaded on demand, SelectedTournamentLoaded tells when), the
/// one the pilot is registered in, and the offset of this machine's clock from the server's.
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
	/// The tournament the pilot is registered in and that is not over; null when none.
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
				Logger.lol("GetTournaments failed: " + sender.Error);
				return;
			}

			Tournaments = JsonUtils.DeserializeJsonList<Tournament>(result);
			CurrentTournament = null;
			foreach (Tournament tournament in Tournaments)
			{
				UpdateCurrentTournament(tournament);
			}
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
				Logger.lol("GetServerUtcDateTime failed: " + sender.Error);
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
			Logger.lol("GetTournament failed: " + sender.Error);
			return null;
		}

		Tournament tournament = JsonUtils.DeserializeJsonBase<Tournament>(result);
		if (tournament.HasError)
		{
			Logger.lol("GetTournament: " + tournament.Error);
			return null;
		}
		return tournament;
	}

	/// <summary>
	/// Takes the tournament as the current one when the pilot plays in it, and drops the current
	/// one when fresh data shows the pilot no longer does.
	/// </summary>
	private static void UpdateCurrentTournament(Tournament tournament)
	{
		bool isPlaying = (tournament.Status == TournamentStatus.Created || tournament.Status == TournamentStatus.Active)
			&& tournament.Players != null && tournament.Players.Exists(player => player.UserId == Profile.UserId);
		if (isPlaying)
		{
			CurrentTournament = tournament;
		}
		else if (CurrentTournament != null && CurrentTournament.Id == tournament.Id)
		{
			CurrentTournament = null;
		}
	}
}
