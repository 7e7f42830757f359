// Stand-in for the game's web server (not available here): its data, held in memory for the run as JSON, read at its start from GameServerData.json beside it, and the stand-in's own calls with which a test adds data and reads what the game stored.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

/// <summary>
/// The game's web server, held in memory: tournaments with their games and results, game-hub
/// users and stickers, options, the money log and the hack log, and paid receipts; the replays of
/// games are files in the Replays folder or those a tournament server recorded on this machine.
/// What the game stores is what it reads back; server time is this machine's UTC. The requests
/// reach it through <see cref="Answer"/> (see the Requests part).
/// Every data member is a stand-in call: it is not part of the game's API.
/// </summary>
public static partial class GameServerStandIn
{
	private static readonly object Sync = new object();

	private static readonly string DataFolder = Path.Combine(AppContext.BaseDirectory, "GameServer");

	/// <summary>The replay of a game is the file &lt;game id&gt;.cv here, as VideoHelper writes it.</summary>
	private static readonly string ReplayFolder = Path.Combine(DataFolder, "Replays");

	private static List<JObject> tournaments = new List<JObject>();
	private static List<JObject> users = new List<JObject>();
	private static List<JObject> stickers = new List<JObject>();
	private static JObject options = new JObject();
	private static JArray moneyLog = new JArray();
	private static JArray hackLog = new JArray();
	private static List<string> paidReceipts = new List<string>();
	private static int lastId;

	/// <summary>
	/// The server starts with the data of GameServerData.json (its top comment tells the form): a
	/// number in a field whose name ends in "Time" is minutes from now.
	/// </summary>
	static GameServerStandIn()
	{
		JObject data = JObject.Parse(File.ReadAllText(Path.Combine(DataFolder, "GameServerData.json")));
		var times = new List<JProperty>();
		foreach (JToken token in data.Descendants())
		{
			JProperty property = token as JProperty;
			if (property != null && property.Name.EndsWith("Time", StringComparison.Ordinal) && property.Value.Type == JTokenType.Integer)
				times.Add(property);
		}
		DateTime start = DateTime.UtcNow;
		foreach (JProperty property in times)
			property.Value = start.AddMinutes((int)property.Value);
		foreach (JToken tournament in data["Tournaments"])
			AddTournament(tournament.ToString());
		users.AddRange(data["Users"].Children<JObject>());
		foreach (JToken sticker in data["Stickers"])
			AddSticker(sticker.ToString());
		options = (JObject)data["Options"];
	}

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
