// Stand-in for the game's web server (not available here): its data, held in memory for the run as JSON, and the stand-in's own calls with which a test or the example adds data and reads what the game stored.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// The game's web server, held in memory: tournaments with their games, results and videos,
/// game-hub users and stickers, options, the money log and the hack log, and paid receipts. What
/// the game stores is what it reads back; server time is this machine's UTC. The requests reach it through <see cref="Answer"/> (see the Requests part).
/// Every data member is a stand-in call: it is not part of the game's API.
/// </summary>
public static partial class GameServerStandIn
{
	private static readonly object Sync = new object();

	private static List<JObject> tournaments = new List<JObject>();
	private static List<JObject> users = new List<JObject>();
	private static List<JObject> stickers = new List<JObject>();
	private static Dictionary<int, byte[]> videos = new Dictionary<int, byte[]>();
	private static JObject options = new JObject();
	private static JArray moneyLog = new JArray();
	private static JArray hackLog = new JArray();
	private static List<string> paidReceipts = new List<string>();
	private static int lastId;

	/// <summary>
	/// Stand-in call: adds or replaces a tournament, given as the JSON of a
	/// TournamentUtils.Models.Tournament (with its Games, Players, Requirements). A missing or zero
	/// Id gets a new one, which its games carry as their TournamentId. Returns the tournament's id.
	/// </summary>
	public static int AddTournament(string tournamentJson)
	{
		lock (Sync)
		{
			JObject tournament = JObject.Parse(tournamentJson);
			int id = GiveId(tournament);
			foreach (JObject game in Games(tournament))
				game["TournamentId"] = id;
			JObject old = FindById(tournaments, id);
			if (old != null)
				tournaments.Remove(old);
			tournaments.Add(tournament);
			return id;
		}
	}

	/// <summary>
	/// Stand-in call: stores the replay file (the zip the game downloads) of a tournament game.
	/// </summary>
	public static void AddGameVideo(int gameId, byte[] fileContent)
	{
		lock (Sync)
		{
			videos[gameId] = fileContent;
		}
	}

	/// <summary>
	/// Stand-in call: adds a game-hub user, given as the JSON of a GameCenterUtils.Models.User (Id is
	/// the hub id, UserId the game profile id, FBUserId its Facebook id). A missing or zero Id gets a
	/// new one. Returns the hub id.
	/// </summary>
	public static int AddUser(string userJson)
	{
		lock (Sync)
		{
			JObject user = JObject.Parse(userJson);
			int id = GiveId(user);
			JObject old = FindById(users, id);
			if (old != null)
				users.Remove(old);
			users.Add(user);
			return id;
		}
	}

	/// <summary>
	/// Stand-in call: adds a sticker, given as the JSON of a GameCenterUtils.Models.Sticker. A
	/// missing or zero Id gets a new one. Returns the sticker's id.
	/// </summary>
	public static int AddSticker(string stickerJson)
	{
		lock (Sync)
		{
			JObject sticker = JObject.Parse(stickerJson);
			int id = GiveId(sticker);
			stickers.Add(sticker);
			return id;
		}
	}

	/// <summary>
	/// Stand-in call: sets one of the options (prices and settings) the server hands out.
	/// </summary>
	public static void SetOption(string name, JToken value)
	{
		lock (Sync)
		{
			options[name] = value;
		}
	}

	/// <summary>
	/// Stand-in call: makes a store receipt pass the server's check. Every other receipt is invalid.
	/// </summary>
	public static void AddPaidReceipt(string receipt)
	{
		lock (Sync)
		{
			paidReceipts.Add(receipt);
		}
	}

	/// <summary>
	/// Stand-in call: the tournament's JSON as the server holds it now, or null.
	/// </summary>
	public static string GetTournamentJson(int tournamentId)
	{
		lock (Sync)
		{
			JObject tournament = FindById(tournaments, tournamentId);
			return tournament == null ? null : tournament.ToString();
		}
	}

	/// <summary>
	/// Stand-in call: the money log records the game sent, a JSON array in arrival order.
	/// </summary>
	public static string GetMoneyLogJson()
	{
		lock (Sync)
		{
			return moneyLog.ToString();
		}
	}

	private static int GiveId(JObject item)
	{
		int id = ReadInt(item, "Id");
		if (id <= 0)
		{
			id = lastId + 1;
			item["Id"] = id;
		}
		if (id > lastId)
			lastId = id;
		return id;
	}

	private static int NewId()
	{
		lastId++;
		return lastId;
	}

	private static JObject FindById(List<JObject> items, int id)
	{
		foreach (JObject item in items)
		{
			if (ReadInt(item, "Id") == id)
				return item;
		}
		return null;
	}

	private static int ReadInt(JToken owner, string name)
	{
		JValue value = owner[name] as JValue;
		return value == null ? 0 : Parser.To<int>(value.Value, 0);
	}

	private static string ReadString(JToken owner, string name)
	{
		JValue value = owner[name] as JValue;
		return value == null ? null : Parser.To<string>(value.Value, null);
	}

	/// <summary>
	/// A time without a zone counts as UTC, as the server keeps all its times in UTC.
	/// </summary>
	private static DateTime ReadTime(JToken owner, string name)
	{
		JValue value = owner[name] as JValue;
		DateTime time = value == null ? DateTime.MinValue : Parser.To<DateTime>(value.Value, DateTime.MinValue);
		return time.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(time, DateTimeKind.Utc) : time.ToUniversalTime();
	}
}
