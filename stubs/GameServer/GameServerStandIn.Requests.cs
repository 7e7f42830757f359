// Stand-in for the game's web server (not available here): the requests it answers, by the path of the URL (any host), from the data held in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityUtils.Secure;

/// <summary>
/// Paths answered (the host is not looked at; GET parameters in the query, POST data in the body):
/// <list type="bullet">
/// <item>/TournamentServiceNew.svc/Tournament/GetServerUtcDateTime: JSON DateTime, server UTC.</item>
/// <item>/TournamentServiceNew.svc/Tournament/StoreGameResults?tournamentId&amp;roundLevel&amp;userId, body: the results
/// as TournamentGame.SerializeResults joins them: NextGameTime JSON.</item>
/// <item>/TournamentServiceNew.svc/Tournament/GetTournaments: JSON array of Tournament.</item>
/// <item>/TournamentServiceNew.svc/Tournament/GetTournament?tournamentId: Tournament JSON.</item>
/// <item>/TournamentServiceNew.svc/Tournament/RegisterUser?tournamentId&amp;userId&amp;pilotName: Tournament JSON.</item>
/// <item>/TournamentServiceNew.svc/Tournament/GetVideoFileStream?gameId: the game's replay, zipped.</item>
/// <item>/GameCenterService.svc/SearchUsersByUserProfileIds?userProfileIds=1,2: JSON array of User;
/// /GameCenterService.svc/GetStickers: JSON array of Sticker.</item>
/// <item>/GetUserFacebookCredential.ashx, body: the encrypted profile user id: the encrypted Facebook id ("" if none).</item>
/// <item>/GetArmorySettings.ashx: an empty JSON array (the game keeps its own armory settings). /GetOptions.ashx: JSON object of the options.</item>
/// <item>/LogMoney.ashx, /LogHackedParameter.ashx, body: a JSON object: the record as stored (with the server's Date).</item>
/// <item>/CheckPurchases.ashx, body: {"Receipt":..,"ProductId":..}: {"Status":"Valid"|"InvalidPurchase","ProductId":..}.</item>
/// <item>/VKCreditsCallback.aspx, body: the order id: {"error":..} (no order is paid).</item>
/// </list>
/// A JSON answer with Error set is the server refusing; an unknown path, a missing parameter or a
/// missing file is a failed request (the error text is returned through the out parameter).
/// </summary>
public static partial class GameServerStandIn
{
	private const string TournamentService = "/TournamentServiceNew.svc/Tournament/";
	private const string GameCenterService = "/GameCenterService.svc/";
	private const string VideoPath = TournamentService + "GetVideoFileStream";
	private const int GameFinished = 3;
	private const int TournamentCreated = 1;

	private delegate string Handler(Dictionary<string, string> query, string body);

	private static readonly Dictionary<string, Handler> Handlers = CreateHandlers();

	/// <summary>
	/// A failed request (not a server answer): unknown path, missing parameter, missing file.
	/// </summary>
	private class RequestFailed : Exception
	{
		public RequestFailed(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Answers one request as text. On a failed request the answer is empty and error holds the
	/// reason; otherwise error is null.
	/// </summary>
	public static string Answer(string url, string postData, out string error)
	{
		byte[] answer = AnswerBytes(url, postData == null ? null : Encoding.UTF8.GetBytes(postData), out error);
		return answer == null ? string.Empty : Encoding.UTF8.GetString(answer);
	}

	/// <summary>
	/// Answers one request as bytes (a file for the video stream, UTF-8 text otherwise). On a failed
	/// request the answer is null and error holds the reason; otherwise error is null.
	/// </summary>
	public static byte[] AnswerBytes(string url, byte[] postData, out string error)
	{
		error = null;
		try
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
				throw new RequestFailed("Bad URL: " + url);
			Dictionary<string, string> query = ReadQuery(uri.Query);
			string body = postData == null ? string.Empty : Encoding.UTF8.GetString(postData);
			lock (Sync)
			{
				if (string.Equals(uri.AbsolutePath, VideoPath, StringComparison.OrdinalIgnoreCase))
					return GetVideoFileStream(query);
				Handler handler;
				if (!Handlers.TryGetValue(uri.AbsolutePath, out handler))
					throw new RequestFailed("404 Not Found: " + uri.AbsolutePath);
				return Encoding.UTF8.GetBytes(handler(query, body));
			}
		}
		catch (RequestFailed e)
		{
			error = e.Message;
			return null;
		}
	}

	private static Dictionary<string, Handler> CreateHandlers()
	{
		var handlers = new Dictionary<string, Handler>(StringComparer.OrdinalIgnoreCase);
		handlers.Add(TournamentService + "GetServerUtcDateTime", GetServerUtcDateTime);
		handlers.Add(TournamentService + "StoreGameResults", StoreGameResults);
		handlers.Add(TournamentService + "GetTournaments", GetTournaments);
		handlers.Add(TournamentService + "GetTournament", GetTournament);
		handlers.Add(TournamentService + "RegisterUser", RegisterTournamentUser);
		handlers.Add(GameCenterService + "SearchUsersByUserProfileIds", SearchUsersByUserProfileIds);
		handlers.Add(GameCenterService + "GetStickers", GetStickers);
		handlers.Add("/GetUserFacebookCredential.ashx", GetUserFacebookCredential);
		handlers.Add("/GetArmorySettings.ashx", GetArmorySettings);
		handlers.Add("/GetOptions.ashx", GetOptions);
		handlers.Add("/LogMoney.ashx", LogMoney);
		handlers.Add("/LogHackedParameter.ashx", LogHackedParameter);
		handlers.Add("/CheckPurchases.ashx", CheckPurchases);
		handlers.Add("/VKCreditsCallback.aspx", VkCreditsCallback);
		return handlers;
	}

	#region Tournaments

	private static string GetServerUtcDateTime(Dictionary<string, string> query, string body)
	{
		return JsonConvert.SerializeObject(DateTime.UtcNow);
	}

	private static string StoreGameResults(Dictionary<string, string> query, string body)
	{
		return StoreGameResults(body, RequireInt(query, "tournamentId"), RequireInt(query, "roundLevel"), RequireInt(query, "userId"));
	}

	/// <summary>
	/// Puts the results on the tournament's game of that round (the game named by the results'
	/// GameId), marks the game finished and answers when the next round's game starts: the one the
	/// user plays in, else the earliest; with no next round, now.
	/// </summary>
	private static string StoreGameResults(string results, int tournamentId, int roundLevel, int userId)
	{
		JObject tournament = FindById(tournaments, tournamentId);
		if (tournament == null)
			return ErrorJson(string.Format("Tournament {0} not found", tournamentId));
		JArray resultList = ParseResults(results);
		if (resultList.Count == 0)
			return ErrorJson("No game results");
		int gameId = ReadInt(resultList[0], "GameId");
		JObject game = null;
		foreach (JObject item in Games(tournament))
		{
			if (ReadInt(item, "Id") == gameId && ReadInt(item, "RoundLevel") == roundLevel)
				game = item;
		}
		if (game == null)
			return ErrorJson(string.Format("Game {0} of round {1} not found in tournament {2}", gameId, roundLevel, tournamentId));
		game["Results"] = resultList;
		game["StatusId"] = GameFinished;

		JObject nextGame = null;
		foreach (JObject item in Games(tournament))
		{
			if (ReadInt(item, "RoundLevel") != roundLevel - 1)
				continue;
			if (HasPlayer(item, userId))
			{
				nextGame = item;
				break;
			}
			if (nextGame == null || ReadTime(item, "StartTime") < ReadTime(nextGame, "StartTime"))
				nextGame = item;
		}
		var answer = new JObject();
		answer["Error"] = null;
		answer["StartTime"] = nextGame == null ? DateTime.UtcNow : ReadTime(nextGame, "StartTime");
		return answer.ToString(Formatting.None);
	}

	/// <summary>
	/// Results are separated by U+2002, their fields by U+2003: GameId, UserId, Crashes, Deaths,
	/// Frags, Place, Rating (invariant culture). Pieces with fewer fields are left out.
	/// </summary>
	private static JArray ParseResults(string results)
	{
		var list = new JArray();
		if (string.IsNullOrEmpty(results))
			return list;
		foreach (string piece in results.Split('\u2002'))
		{
			string[] fields = piece.Split('\u2003');
			if (fields.Length < 7)
				continue;
			var result = new JObject();
			result["Error"] = null;
			result["GameId"] = Parser.To<int>(fields[0], 0);
			result["UserId"] = Parser.To<int>(fields[1], 0);
			result["Crashes"] = Parser.To<int>(fields[2], 0);
			result["Deaths"] = Parser.To<int>(fields[3], 0);
			result["Frags"] = Parser.To<int>(fields[4], 0);
			result["Place"] = Parser.To<int>(fields[5], 0);
			result["Rating"] = Parser.To<double>(fields[6], 0);
			list.Add(result);
		}
		return list;
	}

	private static string GetTournaments(Dictionary<string, string> query, string body)
	{
		return CopyOf(tournaments).ToString(Formatting.None);
	}

	private static string GetTournament(Dictionary<string, string> query, string body)
	{
		int tournamentId = RequireInt(query, "tournamentId");
		JObject tournament = FindById(tournaments, tournamentId);
		if (tournament == null)
			return ErrorJson(string.Format("Tournament {0} not found", tournamentId));
		return tournament.ToString(Formatting.None);
	}

	/// <summary>
	/// Registration is open while the tournament is Created and its RegistrationTillTime has not
	/// passed, and while there is room (MaxPlayers, when set). The entry rules and the fee are the
	/// game's own checks.
	/// </summary>
	private static string RegisterTournamentUser(Dictionary<string, string> query, string body)
	{
		int tournamentId = RequireInt(query, "tournamentId");
		int userId = RequireInt(query, "userId");
		JObject tournament = FindById(tournaments, tournamentId);
		if (tournament == null)
			return ErrorJson(string.Format("Tournament {0} not found", tournamentId));
		if (HasPlayer(tournament, userId))
			return ErrorJson(string.Format("User {0} is already registered", userId));
		if (ReadInt(tournament, "StatusId") != TournamentCreated || ReadTime(tournament, "RegistrationTillTime") < DateTime.UtcNow)
			return ErrorJson("Registration is closed");
		JArray players = tournament["Players"] as JArray;
		if (players == null)
		{
			players = new JArray();
			tournament["Players"] = players;
		}
		int maxPlayers = ReadInt(tournament, "MaxPlayers");
		if (maxPlayers > 0 && players.Count >= maxPlayers)
			return ErrorJson("The tournament is full");
		var player = new JObject();
		player["Error"] = null;
		player["Id"] = NewId();
		player["UserId"] = userId;
		player["PilotName"] = Optional(query, "pilotName");
		players.Add(player);
		tournament["RegisteredPlayersCount"] = ReadInt(tournament, "RegisteredPlayersCount") + 1;
		return tournament.ToString(Formatting.None);
	}

	/// <summary>
	/// The game's replay file, sent as the game downloads it: a zip holding that one file. It is
	/// the one a tournament server recorded on this machine (Game/&lt;id&gt;.cv in the data folder,
	/// where PlayersRating has VideoHelper write it), else the one in the replay folder.
	/// </summary>
	private static byte[] GetVideoFileStream(Dictionary<string, string> query)
	{
		int gameId = RequireInt(query, "gameId");
		string path = Path.Combine(UnityEngine.Application.persistentDataPath, "Game", gameId + ".cv");
		if (!File.Exists(path))
			path = Path.Combine(ReplayFolder, gameId + ".cv");
		if (!File.Exists(path))
			throw new RequestFailed(string.Format("404 Not Found: no video of game {0}", gameId));
		var zip = new MemoryStream();
		using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
			archive.CreateEntryFromFile(path, Path.GetFileName(path));
		return zip.ToArray();
	}

	private static List<JObject> Games(JObject tournament)
	{
		var games = new List<JObject>();
		JArray list = tournament["Games"] as JArray;
		if (list != null)
		{
			foreach (JToken game in list)
			{
				if (game is JObject)
					games.Add((JObject)game);
			}
		}
		return games;
	}

	private static bool HasPlayer(JObject owner, int userId)
	{
		JArray players = owner["Players"] as JArray;
		if (players == null)
			return false;
		foreach (JToken player in players)
		{
			if (ReadInt(player, "UserId") == userId)
				return true;
		}
		return false;
	}

	#endregion

	#region Game hub

	private static string SearchUsersByUserProfileIds(Dictionary<string, string> query, string body)
	{
		var profileIds = new List<int>();
		foreach (string id in Require(query, "userProfileIds").Split(','))
			profileIds.Add(Parser.To<int>(id, 0));
		var list = new JArray();
		foreach (JObject user in users)
		{
			int profileId = ReadInt(user, "UserId");
			if (profileId > 0 && profileIds.Contains(profileId))
				list.Add(user.DeepClone());
		}
		return list.ToString(Formatting.None);
	}

	private static string GetStickers(Dictionary<string, string> query, string body)
	{
		return CopyOf(stickers).ToString(Formatting.None);
	}

	/// <summary>
	/// The body is the game profile user id, encrypted; the answer is that user's Facebook id,
	/// encrypted the same way, or an empty text when the server knows none.
	/// </summary>
	private static string GetUserFacebookCredential(Dictionary<string, string> query, string body)
	{
		int profileId = Parser.To<int>(CryptoHelper.ServerEncryptDecrypt(body), 0);
		string facebookUserId = string.Empty;
		foreach (JObject user in users)
		{
			if (profileId > 0 && ReadInt(user, "UserId") == profileId && !string.IsNullOrEmpty(ReadString(user, "FBUserId")))
				facebookUserId = ReadString(user, "FBUserId").Trim();
		}
		return CryptoHelper.ServerEncryptDecrypt(facebookUserId);
	}

	#endregion

	#region Settings, logs and payments

	private static string GetArmorySettings(Dictionary<string, string> query, string body)
	{
		return "[]";
	}

	private static string GetOptions(Dictionary<string, string> query, string body)
	{
		return options.ToString(Formatting.None);
	}

	private static string LogMoney(Dictionary<string, string> query, string body)
	{
		return AddLogRecord(moneyLog, body);
	}

	private static string LogHackedParameter(Dictionary<string, string> query, string body)
	{
		return AddLogRecord(hackLog, body);
	}

	private static string AddLogRecord(JArray log, string body)
	{
		JObject record = ParseBody(body);
		if (record == null)
			return ErrorJson("The record is not a JSON object");
		record["Id"] = NewId();
		record["Date"] = DateTime.UtcNow;
		log.Add(record);
		return record.ToString(Formatting.None);
	}

	/// <summary>
	/// Only the receipts a test made paid pass; a purchase here never paid, so its receipt is invalid.
	/// </summary>
	private static string CheckPurchases(Dictionary<string, string> query, string body)
	{
		JObject request = ParseBody(body);
		if (request == null)
			return ErrorJson("The request is not a JSON object");
		string receipt = ReadString(request, "Receipt");
		var answer = new JObject();
		answer["Error"] = null;
		answer["Status"] = receipt != null && paidReceipts.Contains(receipt) ? "Valid" : "InvalidPurchase";
		answer["ProductId"] = ReadString(request, "ProductId");
		return answer.ToString(Formatting.None);
	}

	/// <summary>
	/// The body is the VK order id. No order is paid here, so each is refused.
	/// </summary>
	private static string VkCreditsCallback(Dictionary<string, string> query, string body)
	{
		var answer = new JObject();
		answer["error"] = string.Format("Order {0} is not paid", body.Trim());
		return answer.ToString(Formatting.None);
	}

	#endregion

	#region Request reading

	private static Dictionary<string, string> ReadQuery(string queryText)
	{
		var query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		foreach (string pair in queryText.TrimStart('?').Split('&'))
		{
			if (pair.Length == 0)
				continue;
			int equals = pair.IndexOf('=');
			string name = equals < 0 ? pair : pair.Substring(0, equals);
			string value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
			query[Unescape(name)] = Unescape(value);
		}
		return query;
	}

	private static string Unescape(string text)
	{
		return Uri.UnescapeDataString(text.Replace('+', ' '));
	}

	private static string Optional(Dictionary<string, string> query, string name)
	{
		string value;
		return query.TryGetValue(name, out value) ? value : string.Empty;
	}

	private static string Require(Dictionary<string, string> query, string name)
	{
		string value;
		if (!query.TryGetValue(name, out value) || value.Length == 0)
			throw new RequestFailed("400 Bad Request: missing " + name);
		return value;
	}

	private static int RequireInt(Dictionary<string, string> query, string name)
	{
		int value;
		if (!int.TryParse(Require(query, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			throw new RequestFailed("400 Bad Request: " + name + " is not a number");
		return value;
	}

	private static JObject ParseBody(string body)
	{
		try
		{
			return JToken.Parse(body) as JObject;
		}
		catch (JsonException)
		{
			return null;
		}
	}

	private static JArray CopyOf(List<JObject> items)
	{
		var list = new JArray();
		foreach (JObject item in items)
			list.Add(item.DeepClone());
		return list;
	}

	private static string ErrorJson(string error)
	{
		var answer = new JObject();
		answer["Error"] = error;
		return answer.ToString(Formatting.None);
	}

	#endregion
}
