using System;
using System.Collections;
using System.IO;
using Assets.Scripts.Utils;
using Assets.Scripts.Utils.Network;
using Assets.Scripts.Utils.Purchases;
using Enums;
using GameCenterUtils.Models;
using Irrelevant.Assets.Scripts.Utils.Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugins.GameCenter.Web;
using TournamentUtils.Models;
using UnityEngine;

/// <summary>
/// The game's network layer: whether the internet and multiplayer can be reached, joining Photon
/// games, the tournament game being played, and the calls to the game's web services (money and
/// hack logs, receipt checks, stickers, file downloads). Receipts wait on disk until the server has
/// answered for them, so a purchase made offline is checked later.
/// </summary>
public static class NetworkManager
{
	/// <summary>
	/// A ping (ms) at or above this is bad: the signal shows no bars.
	/// </summary>
	public const int BadPing = 500;

	private const string UserServiceUrl = "http://userservice.example/";
	private const string GameCenterServiceUrl = UserServiceUrl + "GameCenterService.svc/";
	private const string GameSettingsUrl = "http://game-settings.example/";
	private const int TimeoutSec = 60;
	private const string ReceiptDirectory = "receipts";

	private static bool isCheckingAdjournedPurchases;
	private static Downloader downloader;

	public static bool IsInternetAvailable
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	/// <summary>
	/// Whether this machine is connected to Photon, so that online games can be joined.
	/// </summary>
	public static bool CanJoinMultiplayer
	{
		get { return PhotonNetwork.connected && !PhotonNetwork.offlineMode; }
	}

	/// <summary>
	/// Where a newer version of the game is to be had when this one may not play online; null
	/// while this version may.
	/// </summary>
	public static string UpdatePath { get; private set; }

	/// <summary>
	/// The tournament game the player is in, null outside tournaments: set when the player goes
	/// to play it, cleared when its Photon game is left.
	/// </summary>
	public static TournamentGame CurrentTournamentGame { get; internal set; }

	/// <summary>
	/// Whether the player is in the Photon game of a tournament.
	/// </summary>
	public static bool IsConnectedToTournamentServer
	{
		get { return CurrentTournamentGame != null && PhotonNetworkManager.IsJoinedGame; }
	}

	/// <summary>
	/// Joins a Photon game of the kind: the given server, or a general room (made when none is
	/// open); once joined, its map loads.
	/// </summary>
	public static void JoinGame(ServerType serverType, ServerInformation server = null)
	{
		PhotonNetworkManager.JoinGame(serverType, server);
	}

	public static void OpenUrl(string url)
	{
		Application.OpenURL(url);
	}

	/// <summary>
	/// Writes a money movement of the pilot to the server's money log: credit means the amount is
	/// gold (credits), else silver.
	/// </summary>
	public static void LogMoney(MoneyHistoryType type, string item, int amount, bool credit = false, bool debitCreditCardAccount = false, string comment = "")
	{
		JObject record = new JObject();
		record["UserId"] = Profile.UserId;
		record["Type"] = (int)type;
		record["Item"] = item;
		record["Amount"] = amount;
		record["Credit"] = credit;
		record["DebitCreditCardAccount"] = debitCreditCardAccount;
		record["Comment"] = comment;
		Post(UserServiceUrl + "LogMoney.ashx", record, null);
	}

	/// <summary>
	/// Reports a value the player's game had changed (found value against the expected one).
	/// </summary>
	public static void LogHackedParameter(int profileUserId, string name, HackedParameterType type, int value, int expected)
	{
		JObject record = new JObject();
		record["UserId"] = profileUserId;
		record["Name"] = name;
		record["Type"] = (int)type;
		record["Value"] = value;
		record["ExpectedValue"] = expected;
		Post(UserServiceUrl + "LogHackedParameter.ashx", record, null);
	}

	/// <summary>
	/// Downloads the file at url to filePath. onLoaded runs once the file is written, onError
	/// with the reason when the download or the writing failed.
	/// </summary>
	public static void StartLoadingFileFromWebToDisk(string url, string filePath, Action onLoaded, Action<string> onError)
	{
		Download(url, filePath, onLoaded, onError);
	}

	/// <summary>
	/// Downloads a user's Facebook picture to filePath (a file already there is kept unless
	/// overwrite). Once written, the user is no longer loading, the picture is marked as fetched
	/// (not fetched again until it expires) and onLoaded gets the user. A failed download is only
	/// logged, and the picture is not asked for again in this run.
	/// </summary>
	public static void StartLoadingFileFromWebToDisk(string url, string filePath, bool overwrite, FacebookAvatar user, Action<FacebookAvatar> onLoaded)
	{
		Action loaded = delegate
		{
			user.IsFacebookPictureLoading = false;
			GameCenterUserFacebookPictureHelper.AddCheckedPicture(GameCenterUserFacebookPictureHelper.GetFileNameForUser(user));
			if (onLoaded != null)
			{
				onLoaded(user);
			}
		};
		if (!overwrite && FileWrapper.Exists(filePath))
		{
			loaded();
			return;
		}

		Download(url, filePath, loaded, delegate(string error) { Logger.Log("Download of " + url + " failed: " + error); });
	}

	/// <summary>
	/// The folder of the receipts still to be checked by the server.
	/// </summary>
	public static string GetRecieptDirectoryFullPath()
	{
		string path = Path.Combine(Application.persistentDataPath, ReceiptDirectory);
		DirectoryWrapper.CreateDirectory(path);
		return path;
	}

	/// <summary>
	/// Asks the server whether the receipt paid for the product. With storeReceipt the receipt is
	/// first kept on disk; receiptFileName names a receipt kept earlier. A kept receipt is
	/// removed once the server has answered, and onChecked gets the answer.
	/// </summary>
	public static void CheckPurchases(string receipt, Action<WwwRequest, string> onChecked, bool storeReceipt, string receiptFileName, string productId)
	{
		JObject request = new JObject();
		request["Receipt"] = receipt;
		request["ProductId"] = productId;

		string receiptPath = string.IsNullOrEmpty(receiptFileName) ? null : Path.Combine(GetRecieptDirectoryFullPath(), receiptFileName);
		if (storeReceipt)
		{
			receiptPath = Path.Combine(GetRecieptDirectoryFullPath(), Guid.NewGuid().ToString("N"));
			File.WriteAllText(receiptPath, request.ToString(Formatting.None));
		}

		Post(UserServiceUrl + "CheckPurchases.ashx", request, delegate(WwwRequest sender, string result)
		{
			if (!sender.HasError && receiptPath != null)
			{
				FileWrapper.Delete(receiptPath);
			}
			if (onChecked != null)
			{
				onChecked(sender, result);
			}
		});
	}

	/// <summary>
	/// Reads the server's verdict on a receipt.
	/// </summary>
	public static VerificationPurchaseResult CheckValidationPurchaseResponse(string response)
	{
		JObject answer = JObject.Parse(response);
		string error = (string)answer["Error"];
		if (!string.IsNullOrEmpty(error))
		{
			throw new InvalidOperationException(error);
		}

		VerificationPurchaseResult result = new VerificationPurchaseResult();
		result.ProductId = (string)answer["ProductId"];
		string status = (string)answer["Status"];
		if (status == "Valid" || status == PurchaseStatus.ValidPurchase.ToString())
		{
			result.Status = PurchaseStatus.ValidPurchase;
		}
		else if (status == PurchaseStatus.InvalidPurchase.ToString())
		{
			result.Status = PurchaseStatus.InvalidPurchase;
		}
		else
		{
			result.Status = PurchaseStatus.Unknown;
		}
		return result;
	}

	/// <summary>
	/// Sends the kept receipts to the server again, each answered to the store as a new one; the
	/// answers that come back while this runs do not start it again.
	/// </summary>
	public static void CheckAdjournedPurchases()
	{
		if (isCheckingAdjournedPurchases || !IsInternetAvailable)
		{
			return;
		}

		isCheckingAdjournedPurchases = true;
		try
		{
			foreach (string path in DirectoryWrapper.GetFiles(GetRecieptDirectoryFullPath()))
			{
				JObject request;
				try
				{
					request = JObject.Parse(File.ReadAllText(path));
				}
				catch (JsonException e)
				{
					// A receipt that cannot be read can never be checked, so it is dropped.
					Logger.Log("Unreadable receipt " + path + ": " + e.Message);
					FileWrapper.Delete(path);
					continue;
				}
				CheckPurchases((string)request["Receipt"], StoreKitManager.onEndValidationPurchaseHandler, false, Path.GetFileName(path), (string)request["ProductId"]);
			}
		}
		finally
		{
			isCheckingAdjournedPurchases = false;
		}
	}

	/// <summary>
	/// Asks the game's server for its options and keeps the price list among them (the option
	/// "Prices": "id,money,isGold,price,bonus|...") in the profile.
	/// </summary>
	public static void LoadPrices()
	{
		WebRequestManager.AddWebRequest(GameSettingsUrl + "GetOptions.ashx", TimeoutSec, delegate(WwwRequest sender, string result)
		{
			if (sender.HasError)
			{
				Logger.Log("GetOptions failed: " + sender.Error);
				return;
			}
			string prices = (string)JObject.Parse(result)["Prices"];
			if (!string.IsNullOrEmpty(prices))
			{
				Profile.ProfileData.PricesString = prices;
			}
		});
	}

	/// <summary>
	/// Loads the stickers the server offers.
	/// </summary>
	public static void DoCheckStickers()
	{
		WebRequestManager.AddWebRequest(GameCenterServiceUrl + "GetStickers", TimeoutSec, delegate(WwwRequest sender, string result)
		{
			if (sender.HasError)
			{
				Logger.Log("GetStickers failed: " + sender.Error);
				return;
			}
			StickersUtils.SetStickers(JsonUtils.DeserializeJsonList<Sticker>(result));
		});
	}

	private static void Post(string url, JObject body, Action<WwwRequest, string> onAnswered)
	{
		WebRequestManager.AddWebRequest(url, body.ToString(Formatting.None), TimeoutSec, delegate(WwwRequest sender, string result)
		{
			if (sender.HasError)
			{
				Logger.Log(url + " failed: " + sender.Error);
			}
			if (onAnswered != null)
			{
				onAnswered(sender, result);
			}
		}, true);
	}

	private static void Download(string url, string filePath, Action onLoaded, Action<string> onError)
	{
		if (downloader == null)
		{
			GameObject downloaderObject = new GameObject("NetworkManager");
			UnityEngine.Object.DontDestroyOnLoad(downloaderObject);
			downloader = downloaderObject.AddComponent<Downloader>();
		}
		downloader.StartCoroutine(LoadFileFromWeb(url, filePath, onLoaded, onError));
	}

	private static IEnumerator LoadFileFromWeb(string url, string filePath, Action onLoaded, Action<string> onError)
	{
		WWW www = new WWW(url);
		yield return www;

		string error = www.error;
		if (string.IsNullOrEmpty(error))
		{
			try
			{
				File.WriteAllBytes(filePath, www.bytes);
			}
			catch (IOException e)
			{
				error = e.Message;
			}
			catch (UnauthorizedAccessException e)
			{
				error = e.Message;
			}
		}

		if (!string.IsNullOrEmpty(error))
		{
			if (onError != null)
			{
				onError(error);
			}
		}
		else if (onLoaded != null)
		{
			onLoaded();
		}
	}

	/// <summary>
	/// Runs the downloads; kept across levels so a download outlives the screen that started it.
	/// </summary>
	private class Downloader : MonoBehaviour
	{
	}
}
