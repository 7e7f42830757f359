/*
 * Loads game scenes in two stages, keeps the shared registry of live helicopters, and turns
 * network events and score RPCs into changes to options, the round rating and the pilot's
 * statistics. A load request from LoadTraining, LoadMission or GoToMenu goes through
 * LoadLevel(string), which first loads the Loading scene and remembers the real target. Update
 * sees that load finish and calls the private LoadLevel(), which checks free memory before loading
 * the target into LoadLevelAsync. Once that load is done, Update calls UpdateGame every frame: it
 * starts the game once while isNeedToStartGame is set, and otherwise refreshes enemy indicators
 * and radars on 0.1 second timers. Static state such as UserStartDetails, MissionDescription and
 * the helicopter list is shared by all callers, and Instance must be set by Awake before any menu
 * navigation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Resources.Objects.Missions.Scripts.MissionInitializeClasses;
using Assets.Resources.Objects.Missions.Scripts.MissionInitializeClasses.Trainings;
using Assets.Resources.Scripts.SuggestPeaceDescriptions;
using Assets.Scripts;
using Assets.Scripts.GuiMenu;
using Assets.Scripts.GameServers;
using Assets.Scripts.GameServers.AutoLoading;
using Assets.Scripts.GameServers.AutoLoading.Network;
using Assets.Scripts.GameServers.GameCenterServer;
using Assets.Scripts.GameServers.ServerObjects;
using Assets.Scripts.Localization;
using Assets.Scripts.MManager;
using Assets.Scripts.PlayerMessageController;
using Assets.Scripts.Utils;
using Assets.Scripts.Utils.Note;
using Assets.Scripts.Utils.Notifications;
using Assets.Scripts.Utils.Encripted;
using Assets.Scripts.Utils.Network;
using Assets.Scripts.Utils.StoreKit;
using Assets.Scripts.Utils.Tournaments;
using Assets.Scripts.World.Players;
using ExitGames.Client.Photon;
using Irrelevant.Assets.Scripts.Mathematic;
using Irrelevant.Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.Utils.Extensions;
using Irrelevant.Assets.Scripts.World;
using Irrelevant.Assets.Scripts.World.Missions;
using Scripts.Utils;
using TournamentUtils.Models;
using UnityEngine;
using Action = System.Action;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;

public class PlayerFactory : UnityBehaviour
{
	#region Constants

	/// <summary>
	/// Seconds between actor radar refreshes; HighlightVisibleEnemies ticks it with unscaled delta
	/// time, so the rate holds even when the time scale changes.
	/// </summary>
	private const float UpdateActiveActorsInterval = .1f;

	/// <summary>
	/// Seconds between enemy indicator and helicopter radar refreshes, ticked the same way by
	/// HighlightVisibleHelicopters.
	/// </summary>
	private const float UpdateActiveHelicoptersInterval = .1f;

	#endregion

	#region Static Fields

	/// <summary>
	/// Load of the target level, set by the private LoadLevel after the Loading scene finishes.
	/// LoadLevel(string) resets it to null, which pauses UpdateGame until the new level is loaded.
	/// </summary>
	public static AsyncOperation LoadLevelAsync;

	/// <summary>
	/// Team and respawn point for this player. Filled lazily by PlayerTeam and RespawnPoint or
	/// directly by RpcSetGameInfo, and replaced with a fresh instance by ClearGameData.
	/// </summary>
	public static UserStartDetails UserStartDetails = new UserStartDetails();

	/// <summary>
	/// Denotes if the game is needed to be started/resumed after the scene has been loaded.
	/// </summary>
	private static bool isNeedToStartGame;

	/// <summary>
	/// Denotes which level need to be load after LOADING level.
	/// </summary>
	private static string levelToLoadAfrterLoadingScene;

	/// <summary>
	/// Load of the Loading scene, or of the first menu scene when started from Start. Update sets
	/// it back to null after it is done, so the second stage runs only once per request.
	/// </summary>
	private static AsyncOperation loadLoadingLevelAsync;

	/// <summary>
	/// Added to by HelicopterCreated and removed from by HelicopterDestroyed. The methods that read
	/// or change it lock on the list itself.
	/// </summary>
	private static readonly List<Helicopter> ActiveHelicopters = new List<Helicopter>();

	/// <summary>
	/// Last known name per user id. UpdateUserName overwrites entries and ClearGameData empties the
	/// map.
	/// </summary>
	private static readonly Dictionary<int, string> UserNames = new Dictionary<int, string>();

	#endregion

	#region Fields

	/// <summary>
	/// Throttles HighlightVisibleEnemies; it is reset after each refresh so the next one waits a
	/// full interval.
	/// </summary>
	private readonly ActionTimer timerActorsIndicators = new ActionTimer(UpdateActiveActorsInterval);

	/// <summary>
	/// Throttles HighlightVisibleHelicopters in the same way.
	/// </summary>
	private readonly ActionTimer timerEnemyIndicators = new ActionTimer(UpdateActiveHelicoptersInterval);

	#endregion

	#region Properties

	/// <summary>
	/// Gets helicopters in scene.
	/// </summary>
	public static List<Helicopter> HelicoptersInScene
	{
		// Returns the shared list object itself, so callers see later additions and removals.
		get { return ActiveHelicopters; }
	}

	public static bool IsConnected
	{
		// A loaded mission description makes this false even inside a Photon game, so trainings
		// and missions never count as connected play.
		get { return PhotonNetworkManager.IsJoinedGame && !IsTrainingLoaded; }
	}

	public static bool IsTrainingFreeFlyMission
	{
		get { return IsTrainingLoaded && MissionDescription is MissionDescriptionTrainingFreeFly; }
	}

	/// <summary>
	/// Gets a value indicating whether the game is tutorial mode or not.
	/// </summary>
	public static bool IsTrainingLoaded
	{
		// Any description set by LoadTraining or LoadMission counts. LoadGame and GoToMenu clear
		// it, which switches StartGame to the network level.
		get { return MissionDescription != null; }
	}

	public static bool IsTutorial
	{
		get { return IsTrainingLoaded && MissionDescription is MissionDescriptionTutorial; }
	}

	public static MissionDescriptionBase MissionDescription { get; private set; }

	/// <summary>
	/// Gets our players's team.
	/// </summary>
	public static Team PlayerTeam
	{
		get
		{
			// Team.Undefined means "not yet assigned". CalculatePlayerTeam returns Team.Undefined,
			// so until RpcSetGameInfo stores a team this getter keeps returning Undefined.
			if (UserStartDetails.Team == Team.Undefined)
			{
				UserStartDetails.Team = CalculatePlayerTeam();
			}

			return UserStartDetails.Team;
		}
	}

	/// <summary>
	/// Gets the position of the player's respawn point.
	/// </summary>
	public static Vector3 RespawnPoint
	{
		get
		{
			// A zero vector counts as unset, so the point is asked from RespawnManager for UserId
			// and then cached until ClearGameData.
			if (UserStartDetails.RespawnPoint == Vector3.zero)
			{
				UserStartDetails.RespawnPoint = RespawnManager.Instance.GetRespawnPoint(UserId);
			}

			return UserStartDetails.RespawnPoint;
		}
	}

	/// <summary>
	/// Gets our player's id.
	/// </summary>
	public static int UserId
	{
		get
		{
			// Tournament games identify players by profile id. Otherwise the Photon player ID is
			// used inside a room, and 1 is used with no room, as in offline training.
			if (NetworkManager.IsConnectedToTournamentServer)
			{
				return Profile.UserId;
			}

			return PhotonNetwork.room != null ? PhotonNetwork.player.ID : 1;
		}
	}

	/// <summary>
	/// Gets instance.
	/// </summary>
	private static PlayerFactory Instance { get; set; }

	#endregion

	#region Public Methods and Operators

	/// <summary>
	/// Adds the score.
	/// </summary>
	/// <param name="playerId">The player id.</param>
	/// <param name="opponentUserId">The opponent user id.</param>
	/// <param name="scoreToAdd">The score to add.</param>
	public static void AddScore(int playerId, int opponentUserId, int scoreToAdd)
	{
		PhotonRpcFunctions.AddScore(playerId, opponentUserId, scoreToAdd);
	}

	/// <summary>
	/// Clears the game data.
	/// </summary>
	public static void ClearGameData()
	{
		// Restores the default game type and drops names, team, respawn point and the Facebook
		// posting flag; GoToMenu calls it after starting the menu load.
		Options.GameType = GameType.Deathmatch;
		UserNames.Clear();
		UserStartDetails = new UserStartDetails();
		FacebookBinding.IsPostingScreenOnFacebook = false;
	}

	/// <summary>
	/// The get helicopter.
	/// </summary>
	/// <param name="userId">
	/// User id.
	/// </param>
	/// <returns>
	/// The <see cref="Helicopter"/>.
	/// </returns>
	public static Helicopter GetHelicopter(int userId)
	{
		lock (ActiveHelicopters)
		{
			// Entries whose Model is null are skipped. If several helicopters share a user id, the
			// first one registered is returned.
			List<Helicopter> helicopters =
				ActiveHelicopters.Where(helicopter => helicopter.UserOrderNamber == userId && helicopter.Model != null).ToList();

			return helicopters.Count > 0 ? helicopters[0] : null;
		}
	}

	/// <summary>
	/// The get helicopters dictionary.
	/// </summary>
	/// <returns>
	/// The get helicopters dictionary.
	/// </returns>
	public static Dictionary<int, Helicopter> GetHelicoptersDictionary()
	{
		Dictionary<int, Helicopter> helicoptersByUserId = new Dictionary<int, Helicopter>();
		foreach (Helicopter helicopter in GetHelicoptersList())
		{
			// Keeps only the first helicopter per UserOrderNamber, so duplicates are dropped
			// instead of making Add throw.
			if (!helicoptersByUserId.ContainsKey(helicopter.UserOrderNamber))
			{
				helicoptersByUserId.Add(helicopter.UserOrderNamber, helicopter);
			}
		}

		return helicoptersByUserId;
	}

	/// <summary>
	/// The get helicopters list.
	/// </summary>
	/// <param name="team">
	/// The team.
	/// </param>
	/// <param name="visible">
	/// The visible.
	/// </param>
	/// <returns>
	/// The get helicopters list.
	/// </returns>
	public static List<Helicopter> GetHelicoptersList(Team? team = null, bool? visible = null)
	{
		lock (ActiveHelicopters)
		{
			// A null team or visible makes that test compare the helicopter with itself, so the
			// filter is skipped. For example, (Team.Team1, null) keeps Team1 helicopters whether
			// visible or not. Entries with a null Model or a UserOrderNamber of 0 or less are
			// always excluded.
			return
				ActiveHelicopters.Where(
					helicopter =>
					helicopter.Model != null && (team ?? helicopter.PlayerTeam) == helicopter.PlayerTeam
					&& (visible ?? helicopter.Model.Visible) == helicopter.Model.Visible && helicopter.UserOrderNamber > 0)
				                 .ToList();
		}
	}

	/// <summary>
	/// Gets the vehicle actors of the current mission.
	/// </summary>
	public static List<MActor> GetActorsList(Team? team = null, bool? visible = null)
	{
		// Returns every vehicle-type actor of the current mission; team filtering is done by
		// GetVisibleActors(Team) through each actor's _fraction.
		if (GameContent.Instance._Mission != null)
		{
			return
				                 GameContent.Instance._Mission.ACTORS.Where(
					                 actor =>
					                 actor._type == MReference.ActorType.Vehicle)
				                 .ToList();
		}
		// Without a mission there are no actors; callers such as GetVisibleActors iterate the result.
		return new List<MActor>();
	}

	/// <summary>
	/// The get last usr name.
	/// </summary>
	/// <param name="userId">
	/// The user id.
	/// </param>
	/// <returns>
	/// The <see cref="string"/>.
	/// </returns>
	public static string GetLastUserName(int userId)
	{
		// TryGetValue leaves userName null for ids never passed to UpdateUserName, so callers get
		// null for unknown users.
		string userName;
		UserNames.TryGetValue(userId, out userName);
		return userName;
	}

	/// <summary>
	/// Returns the reference to our player's helicopter.
	/// </summary>
	/// <returns>
	/// Our player's helicopter or null if it's destroyed or doesn't yet exist.
	/// </returns>
	public static Helicopter GetMineHelicopter()
	{
		// Treats a helicopter whose Model is gone the same as having no helicopter.
		return Helicopter.MineHelicopter != null && Helicopter.MineHelicopter.Model != null ? Helicopter.MineHelicopter : null;
	}

	/// <summary>
	/// The get opponent helicopters.
	/// </summary>
	/// <returns>
	/// The get opponent helicopters.
	/// </returns>
	public static List<Helicopter> GetOpponentHelicopters()
	{
		// With no team assigned the filter stays null and all visible helicopters are returned;
		// otherwise only visible helicopters of the other of Team1 and Team2 are returned.
		Team? team = null;
		if (UserStartDetails.Team != Team.Undefined)
		{
			team = UserStartDetails.Team == Team.Team1 ? Team.Team2 : Team.Team1;
		}

		return GetHelicoptersList(team, true);
	}

	public static List<MActor> GetOpponentActors()
	{
		// Unlike GetOpponentHelicopters, an unassigned team falls back to Team2 rather than to no
		// filter.
		Team team = Team.Team2;
		if (UserStartDetails.Team != Team.Undefined)
		{
			team = UserStartDetails.Team == Team.Team1 ? Team.Team2 : Team.Team1;
		}

		return GetVisibleActors(team);
	}

	/// <summary>
	/// The go to choose mission.
	/// </summary>
	public static void GoToChooseMission()
	{
		// Instance comes from Awake, so these navigation helpers only work once the behaviour
		// exists.
		Instance.GoToMenu(GameDialog.ChooseMission);
	}

	/// <summary>
	/// Gets user id by the profile userId and pilot name.
	/// </summary>
	/// <param name="profileUserId">The profile user id.</param>
	/// <param name="name">The name.</param>
	/// <returns></returns>
	public static int GetTournamentPlayerUserId(int profileUserId, string name)
	{
		// Returns 0 when there is no tournament game or no player with this profile id and pilot
		// name. The name comparison ignores case.
		if (AutoLoadedServer.TournamentGame != null)
		{
			TournamentPlayer player =
				AutoLoadedServer.TournamentGame.Players.Find(
					p => p.UserId == profileUserId && p.PilotName.Equals(name, StringComparison.OrdinalIgnoreCase));
			if (player != null)
			{
				return player.UserId;
			}
		}

		return 0;
	}

	public static void OnMasterClientSwitched(PhotonPlayer newMaster)
	{
		// Only on GameCenter servers does a master switch end the session: a notification is shown
		// for 5 seconds and the player is sent to the main menu.
		if (PhotonNetworkManager.ConnectedToServerType == ServerType.GameCenter)
		{
			AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.ServerIsInactive), true, 5f, true);
			GoToMenu();
		}
	}

	public static void OnPhotonPlayerConnected(PhotonPlayer player)
	{
		// A second real player replaces the bot; OnPhotonPlayerDisconnected creates a bot again
		// when one player is left.
		if (GameContent.Instance != null && PhotonNetwork.room.playerCount > 1)
		{
			GameContent.Instance.DestroyBot();
		}

		Logger.Log("isMasterClient=" + PhotonNetwork.isMasterClient);
		// Only the master client sends game info here, and only outside tournaments; tournament
		// joins are handled by RpcTournamentPlayerConnected.
		if (PhotonNetwork.isMasterClient)
		{
			if (AutoLoadedServer.TournamentGame == null)
			{
				Team playerTeam = CalculatePlayerTeam();
				// The spawn point is computed for the joining player's Photon ID, not for this
				// client.
				Vector3 startPoint = GameContent.Instance != null ? RespawnManager.Instance.GetRespawnPoint(player.ID) : Vector3.zero;
				string startRating = string.Empty;

				if (GameContent.Instance != null)
				{
					// Tries to create the round rating first; if it is still null, an empty rating
					// string is sent.
					if (GameContent.Instance.PlayersRating == null)
					{
						GameContent.Instance.LoadRound();
					}

					if (GameContent.Instance.PlayersRating != null)
					{
						startRating = GameContent.Instance.PlayersRating.GetRatingString();
					}

					Logger.Log("startRating=" + startRating);
					Logger.Log("startPoint=" + startPoint);
					Logger.Log("playerTeam=" + playerTeam);
					// Arguments are passed in the same order as RpcSetGameInfo's parameters,
					// addressed to the joining player.
					PhotonRpcFunctions.SetGameInfo(
						player, (int)playerTeam, startRating, startPoint, (int)Options.SelectedLevel, Options.RoundStake, (int)Options.GameType, Options.GameTime);
				}
			}
		}
	}

	public static void OnPhotonPlayerDisconnected(PhotonPlayer player)
	{
		// The master removes buffered RPCs and networked objects of the player who left.
		if (PhotonNetwork.isMasterClient)
		{
			PhotonNetwork.RemoveRPCs(player);
			PhotonNetwork.DestroyPlayerObjects(player);
		}

		// A bot is created only when one player remains in a free (GameCost 0), non-tournament
		// game.
		if (GameContent.Instance != null && PhotonNetwork.room.playerCount == 1
			&& !NetworkManager.IsConnectedToTournamentServer && Options.GameCost == 0)
		{
			GameContent.Instance.CreateBot();
		}
	}

	/// <summary>
	/// The go to menu.
	/// </summary>
	public static void GoToMenu()
	{
		Instance.GoToMenu(GameDialog.MainMenu);
	}

	public static void GoToArmory()
	{
		Instance.GoToMenu(GameDialog.Helicopter);
		// Besides opening the armory dialog, this hides the logo animation.
		AnimationManager.animationPhaseLogo = AnimationManager.AnimationPhaseLogo.NotVisible;
	}

	/// <summary>
	/// The helicopter created.
	/// </summary>
	/// <param name="helicopter">
	/// The helicopter.
	/// </param>
	public static void HelicopterCreated(Helicopter helicopter)
	{
		// Uses the same lock as the readers so a registration cannot interleave with a query.
		lock (ActiveHelicopters)
		{
			ActiveHelicopters.Add(helicopter);
		}
	}

	/// <summary>
	/// The helicopter destroyed.
	/// </summary>
	/// <param name="helicopter">
	/// The helicopter.
	/// </param>
	public static void HelicopterDestroyed(Helicopter helicopter)
	{
		// Remove does nothing if the helicopter was never registered.
		lock (ActiveHelicopters)
		{
			ActiveHelicopters.Remove(helicopter);
		}
	}

	/// <summary>
	/// The is helicopter visible.
	/// </summary>
	/// <param name="ourPosition">
	/// The our position.
	/// </param>
	/// <param name="forward">
	/// The forward.
	/// </param>
	/// <returns>
	/// The is helicopter visible.
	/// </returns>
	public static bool IsHelicopterVisible(Vector3 ourPosition, Vector3 forward)
	{
		RaycastHit hit;
		// Casts a sphere of radius 5 from ourPosition along forward for forward's full length,
		// against layer 4 only (mask 1 << 4 = 16). Any hit means the line of sight is blocked. For
		// example, a target 120 units away gives a 120-unit cast.
		if (Physics.SphereCast(ourPosition, 5f, forward, out hit, forward.magnitude, 1 << 4))
		{
			if (hit.collider != null)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// The is mine helicopter.
	/// </summary>
	/// <param name="userId">
	/// The user id.
	/// </param>
	/// <returns>
	/// The is mine helicopter.
	/// </returns>
	public static bool IsMineHelicopter(int userId)
	{
		// UserId depends on the connection mode, so the same id can match in one mode and not in
		// another.
		return userId == UserId;
	}

	/// <summary>
	/// The load level full.
	/// </summary>
	public static void LoadGame()
	{
		// Clearing the description makes IsTrainingLoaded false, so StartGame later picks
		// LoadNetworkLevel.
		MissionDescription = null;
		PhotonRpcFunctions.LoadGameLevel(Options.SelectedLevel);
	}

	/// <summary>
	/// The load tutorial.
	/// </summary>
	/// <param name="missionDescription">The map.</param>
	/// <param name="sleep">Delay before start</param>
	public static void LoadTraining(MissionDescriptionBase missionDescription, int sleep = 0)
	{
		// Video missions load the map named in their header; other descriptions load their own
		// Level.
		if (missionDescription is MissionDescriptionVideo)
		{
			GuiMenuLoadingLevel.LevelToLoad = ((MissionDescriptionVideo)missionDescription).VideoHeader.Map;
		}
		else
		{
			GuiMenuLoadingLevel.LevelToLoad = missionDescription.Level;
		}

		MissionDescription = missionDescription;
		// Only free-fly training runs offline; other trainings pass false to SetOffline.
		PhotonNetworkManager.SetOffline(missionDescription is MissionDescriptionTrainingFreeFly);
		if (missionDescription is MissionDescriptionTrainingFreeFly)
		{
			// Free-fly shows a random hint on the loading screen instead of a mission description.
			GuiMenuLoadingLevel.Description = string.Format("{0}", GetHint());
		}
		else
		{
			GuiMenuLoadingLevel.Description = missionDescription.Description;
		}

		// Training measures its start on the Photon clock, while LoadMission uses
		// Time.unscaledTime.
		Options.StartTime = PhotonNetwork.time;
		CommonGameObject.Instance.IsCalibrated = false;

		// Starts the two-stage load. The start flag is set last, and UpdateGame acts on it only
		// after the new level is loaded.
		LoadLevel(GuiMenuLoadingLevel.LevelToLoad.ToString());
		DialogsHelper.CurrentDialog = GameDialog.Game;
		GuiMenuLoadingLevel.ClickEnabled = false;
		GuiMenuLoadingLevel.IsOnline = false;
		isNeedToStartGame = true;
	}

	public static string GetHint()
	{
		// Random.Range with ints excludes the maximum, giving 1 to 47. Enum.Parse throws if the
		// matching Hint key is missing from LocalizationKey.
		int hintNumber = Random.Range(1, 48);
		string hintKey = string.Format("Hint{0}", hintNumber);
		return
			LocalizationManager.ToLocalizedString((LocalizationKey)Enum.Parse(typeof(LocalizationKey), hintKey));
	}

	/// <summary>
	/// The load level.
	/// </summary>
	public static void LoadMission(MissionDescriptionBase missionDescription, GameType type, int sleep = 0)
	{
		if (missionDescription is MissionDescriptionVideo)
		{
			GuiMenuLoadingLevel.LevelToLoad = ((MissionDescriptionVideo)missionDescription).VideoHeader.Map;
		}
		else
		{
			GuiMenuLoadingLevel.LevelToLoad = missionDescription.Level;
		}

		// Unscaled game time is used here, not the Photon clock used by LoadTraining.
		Options.StartTime = Time.unscaledTime;
		MissionDescription = missionDescription;
		GuiMenuLoadingLevel.Description = missionDescription.Description;

		CommonGameObject.Instance.IsCalibrated = false;
		LoadLevel(GuiMenuLoadingLevel.LevelToLoad.ToString());

		// Marks GameContent's mode as a mission before the new level starts.
		GameContent.GameTypeMission = GameType.Mission;
		GuiMenuLoadingLevel.ClickEnabled = false;
		GuiMenuLoadingLevel.IsOnline = false;
		DialogsHelper.CurrentDialog = GameDialog.Game;
		isNeedToStartGame = true;
	}

	#region Chat methods

	/// <summary>
	/// The send chat message.
	/// </summary>
	/// <param name="message">
	/// The message.
	/// </param>
	public static void SendChatMessage(string message)
	{
		// The message is sent under this client's own UserId.
		PhotonRpcFunctions.AddChatMessage(UserId, message);
	}

	/// <summary>
	/// The add nick name.
	/// </summary>
	/// <param name="userId">
	/// The user id.
	/// </param>
	/// <param name="userName">
	/// The user name.
	/// </param>
	public static void UpdateUserName(int userId, string userName)
	{
		// Remove then Add replaces an existing name; Remove on a missing key is a no-op, so Add
		// never meets a duplicate.
		UserNames.Remove(userId);
		UserNames.Add(userId, userName);
	}

	#endregion

	/// <summary>
	/// The set game info.
	/// </summary>
	/// <param name="playerTeam">
	/// The player team.
	/// </param>
	/// <param name="startRating">
	/// The start rating.
	/// </param>
	/// <param name="startPoint">
	/// The start point.
	/// </param>
	/// <param name="map">
	/// The map.
	/// </param>
	/// <param name="roundStake">
	/// The round stake.
	/// </param>
	/// <param name="gameType">
	/// The game type.
	/// </param>
	/// <param name="gameTime">
	/// The game Seconds.
	/// </param>
	public static void RpcSetGameInfo(
		int playerTeam, string startRating, Vector3 startPoint, int map, int roundStake, int gameType, int gameTime)
	{
		// Stores the received match settings, then computes the time left as GameTime minus time
		// elapsed since StartTime. For example, GameTime 300, PhotonNetwork.time 1000 and
		// StartTime 950 leave 250 seconds.
		Options.SelectedLevel = (Level)map;
		Options.RoundStake = roundStake;
		Options.GameType = (GameType)gameType;
		Options.GameTime = gameTime;
		float left = (float)(Options.GameTime - (PhotonNetwork.time - Options.StartTime));

		// Storing these directly means PlayerTeam and RespawnPoint return them without their lazy
		// lookups.
		UserStartDetails.Team = (Team)playerTeam;
		UserStartDetails.RespawnPoint = startPoint;

		// Joining needs more than 10 seconds left. With 5 seconds left, the else branch notifies
		// the player and returns to the menu.
		if (left > 10f)
		{
			// If GameContent is missing, the level is not ready for a rating, so the player is
			// sent back to the menu.
			if (GameContent.Instance != null)
			{
				CommonGameObject.Instance.DeactivateGui();
				GameContent.Instance.InitializeRating(startRating);
			}
			else
			{
				Debug.LogWarning("RpcSetGameInfo GameContent is not loaded");
				AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.ServerIsInactive), true, 5f, true);
				GoToMenu();
			}
		}

		else
		{
			Debug.LogWarning(string.Format("RpcSetGameInfo left {0} seconds", left));
			AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.ServerIsInactive), false, 0f, true);
			GoToMenu();
		}
	}

	/// <summary>
	/// Keeps non-null actors whose _fraction equals the team's integer value.
	/// </summary>
	public static List<MActor> GetVisibleActors(Team team)
	{
		List<MActor> visibleHelicopters = new List<MActor>();
		foreach (MActor helicopter in PlayerFactory.GetActorsList(null,null))
		{
			if (helicopter != null)
			{
				if (helicopter._fraction == (int)team)
				{
					visibleHelicopters.Add(helicopter);
				}
			}
		}

		return visibleHelicopters;
	}

	/// <summary>
	/// The need to start game.
	/// </summary>
	/// <param name="sleep">
	/// The sleep.
	/// </param>
	/// <param name="needToStartGame">
	/// The need to start game.
	/// </param>
	/// <returns>
	/// The <see cref="IEnumerator"/>.
	/// </returns>
	public static IEnumerator NeedToStartGame(int sleep, bool needToStartGame)
	{
		// Only the master client, or a call with a positive delay, goes on. The flag is cleared
		// during the wait so UpdateGame cannot start the game early.
		isNeedToStartGame = needToStartGame;

		if (isNeedToStartGame)
		{
			if (PhotonNetwork.isMasterClient || sleep > 0)
			{
				isNeedToStartGame = false;

				yield return new WaitForSeconds(sleep);
				if (NetworkManager.IsConnectedToTournamentServer)
				{
					// In tournaments the local clock is corrected by the server offset, and the
					// seconds since the scheduled start are subtracted from the Photon time. For
					// example, 30 seconds after the start, StartTime = PhotonNetwork.time − 30.
					DateTime currentTime = DateTime.Now - TimeSpan.FromMilliseconds(GuiTournamentUpdater.TimeOffset);
					Options.StartTime = PhotonNetwork.time
						- (currentTime - DateTime.SpecifyKind(NetworkManager.CurrentTournamentGame.StartTime, DateTimeKind.Utc).ToLocalTime()).TotalSeconds;
					Logger.Log("Options.StartTime=" + Options.StartTime);
				}
				else
				{
					Options.StartTime = PhotonNetwork.time;
				}

				// A positive start time sets the flag again, publishes the start state and time in
				// the room properties and hides the loading GUI. Otherwise the coroutine retries
				// after 1 second through Instance.
				if (Options.StartTime > 0)
				{
					isNeedToStartGame = true;
					PhotonNetwork.room.SetCustomProperties(
						new ExitGames.Client.Photon.Hashtable { { "cjg", true }, { "sgt", Options.StartTime } });
					CommonGameObject.Instance.DeactivateGui();
				}
				else
				{
					Logger.Log(string.Format("Options.StartTime ={0}", Options.StartTime));
					Instance.StartCoroutine(NeedToStartGame(1, true));
				}
			}
		}
	}

	#endregion

	#region methods

	public static void LoadLevel(string levelToLoad)
	{
		LoadLevelAsync = null;
		levelToLoadAfrterLoadingScene = levelToLoad;
		// First stage: the Loading scene. Enum.Parse throws if levelToLoad is not a Level name.
		loadLoadingLevelAsync = Application.LoadLevelAsync(Level.Loading.ToString());

		GuiMenuLoadingLevel.LevelToLoad = (Level)Enum.Parse(typeof(Level), levelToLoadAfrterLoadingScene);
		CommonGameObject.Instance.ActivateGui();
	}

	/// <summary>
	/// Applies a score change to the round rating and to the pilot's statistics.
	/// </summary>
	/// <param name="playerId">The player id.</param>
	/// <param name="opponentUserId">The opponent user id.</param>
	/// <param name="scoreToAdd">The score to add.</param>
	public static void RpcAddScore(int playerId, int opponentUserId, int scoreToAdd)
	{
		// A positive score counts as a hit on the opponent in the round rating; otherwise it
		// counts as a collision death of playerId.
		if (GameContent.Instance != null)
		{
			Helicopter opponentHelicopter = GetHelicopter(opponentUserId);
			if (opponentHelicopter != null)
			{
				opponentHelicopter.ShowDeathEffect(0f);
			}

			if (GameContent.Instance.PlayersRating != null)
			{
				if (scoreToAdd > 0)
				{
					GameContent.Instance.PlayersRating.HitOpponent(playerId, opponentUserId);
				}
				else
				{
					GameContent.Instance.PlayersRating.CollisionDeath(playerId);
				}
			}

			// Only this client's own pilot statistics change. Its positive scores add frags
			// (singleplayer, or multiplayer plus tournament), zero or negative scores add crashes,
			// and being the opponent adds a death.
			if (playerId == UserId)
			{
				if (scoreToAdd > 0)
				{
					if (IsTrainingLoaded)
					{
						Profile.Pilot.Helicopter.FragsInSingleplayer++;
					}
					else
					{
						if (GameContent.Instance != null && GameContent.Instance.MineHelicopterRoundRewards != null)
						{
							GameContent.Instance.MineHelicopterRoundRewards.KillHelicopter(opponentHelicopter);
						}

						Profile.Pilot.Helicopter.FragsInMultiplayer++;
						if (NetworkManager.IsConnectedToTournamentServer)
						{
							Profile.Pilot.Helicopter.FragsInTournament++;
						}
					}
				}
				else
				{
					Profile.Pilot.Crashes++;
				}
			}
			else if (opponentUserId == UserId)
			{
				Profile.Pilot.Deaths++;
			}
		}
	}

	#endregion

	#region RPCs

	[RPC]
	protected void RpcCanTryToConnentToTournament()
	{
	}

	/// <summary>
	/// Only when a tournament game exists, the player's id is resolved from profile id and pilot
	/// name, and game info is sent with a rating only for tournament ratings.
	/// </summary>
	[RPC]
	protected void RpcTournamentPlayerConnected(PhotonPlayer player, int profileUserId, string playerName)
	{
		if (AutoLoadedServer.TournamentGame != null)
		{
			int userId = GetTournamentPlayerUserId(profileUserId, playerName);
			Team playerTeam = CalculatePlayerTeam();
			Vector3 startPoint = GameContent.Instance != null ? RespawnManager.Instance.GetRespawnPoint(userId) : Vector3.zero;
			string startRating = string.Empty;

			if (GameContent.Instance != null && GameContent.Instance.PlayersRating != null && GameContent.Instance.PlayersRating.IsTournament)
			{
				startRating = GameContent.Instance.PlayersRating.GetRatingString();
			}

			PhotonRpcFunctions.SetGameInfo(player, (int)playerTeam, startRating, startPoint, (int)Options.SelectedLevel,
			                               Options.RoundStake, (int)Options.GameType, Options.GameTime);
		}
	}

	#endregion

	protected override void Awake()
	{
		// Stored for the static navigation helpers and kept across scene loads, since every load
		// replaces the scene.
		Instance = this;
		DontDestroyOnLoad(this);
	}

	protected override void Start()
	{
		DialogsHelper.CurrentDialog = GameDialog.MainMenu;
		// The first load goes straight to the menu, or to the unsupported-device scene. The later
		// private LoadLevel call finds no pending target and does nothing.
		loadLoadingLevelAsync = Application.LoadLevelAsync(Version.CanRunGame ? Level.Menu.ToString() : Level.NotSupportedDevice.ToString());
	}

	protected override void Update()
	{
		// The game loop runs while the target level is loaded, and the second load stage runs when
		// the Loading scene finishes.
		if (LoadLevelAsync != null && LoadLevelAsync.isDone)
		{
			UpdateGame();
		}

		if (loadLoadingLevelAsync != null && loadLoadingLevelAsync.isDone)
		{
			// Cleared before LoadLevel so the second stage starts only once.
			loadLoadingLevelAsync = null;
			LoadLevel();
		}
	}

	#region Private Methods and Operators

	private static Team CalculatePlayerTeam()
	{
		// Always returns Undefined, so teams come only from RpcSetGameInfo.
		return Team.Undefined;
	}

	private static List<Helicopter> GetVisibleHelicopters()
	{
		List<Helicopter> visibleHelicopters = new List<Helicopter>();
		List<Helicopter> opponentHelicopters = GetHelicoptersList(null, true);
		foreach (Helicopter helicopter in opponentHelicopters)
		{
			// Skips our own helicopter and any whose body renderer is not seen by any camera.
			if (helicopter != null && helicopter.UserOrderNamber != UserId && helicopter.Model.BodyRenderer.isVisible)
			{
				// Uses the game camera when set, otherwise the main camera.
				Transform cameraTransform = GameContent.Instance._gameCamera != null
					                            ? GameContent.Instance._gameCamera.transform
					                            : Camera.main.transform;
				Vector3 object2Target = helicopter.Model.Body.position - cameraTransform.position;
				Vector3 sphereOrigin = cameraTransform.position;
				// Keeps helicopters less than 90° from the camera's forward direction whose line
				// of sight passes IsHelicopterVisible.
				if (Vector3.Angle(cameraTransform.forward, object2Target) < 90f
				    && IsHelicopterVisible(sphereOrigin, object2Target))
				{
					visibleHelicopters.Add(helicopter);
				}
			}
		}

		return visibleHelicopters;
	}

	private static List<MActor> GetVisibleActors()
	{
		// Only null actors are removed; every vehicle actor reaches the radar.
		return PlayerFactory.GetActorsList(null, null).Where(h => h != null).ToList();
	}

	private static void LoadMenuLevelForCurrentUser()
	{
		// Clears the loading description and selects the main menu before starting the two-stage
		// load of the Menu scene.
		GuiMenuLoadingLevel.LevelToLoad = Level.Menu;
		GuiMenuLoadingLevel.Description = null;
		DialogsHelper.CurrentDialog = GameDialog.MainMenu;
		LoadLevel(Level.Menu.ToString());
	}

	private void GoToMenu(GameDialog menuToLoadOnAwake)
	{
		// Re-enables the GUI and records which dialog the menu opens with. The callback given to
		// LeaveGame lowers the passive item count when a passive is selected.
		CommonGameObject.Instance.IsCalibrated = true;
		CommonGameObject.Instance.ActivateGui();
		CommonGameObject.Instance.MenuToLoadOnAwake = menuToLoadOnAwake;
		PhotonNetworkManager.LeaveGame(
			() =>
			{
				if (ArmoryManager.SelectedPassive != ArmoryItem.PassiveNone)
				{
					ArmoryManager.CountPassive--;
				}
			});

		// The menu load starts before ClearGameData and the cleared description, and the dialog is
		// then set to the requested menu.
		LoadMenuLevelForCurrentUser();
		ClearGameData();
		MissionDescription = null;
		DialogsHelper.CurrentDialog = menuToLoadOnAwake;
	}

	private void HighlightVisibleHelicopters()
	{
		// Enemy indicators get only on-screen, unblocked helicopters, while the radar gets every
		// registered helicopter except our own.
		if (timerEnemyIndicators.Tick(Time.unscaledDeltaTime))
		{
			GuiManager.Instance.UpdateEnemyIndicators(GetVisibleHelicopters());
			List<Helicopter> activeEnemyHelicopters
				= GetHelicoptersList().Where(h => h.UserOrderNamber != UserId).ToList();
			GuiManager.Instance.UpdateRadar(activeEnemyHelicopters);

			timerEnemyIndicators.ResetTimer();
		}
	}

	private void HighlightVisibleEnemies()
	{
		if (timerActorsIndicators.Tick(Time.unscaledDeltaTime))
		{
			// The actor radar is refreshed at most once per interval.
			GuiManager.Instance.UpdateActorsRadar(GetVisibleActors());

			timerActorsIndicators.ResetTimer();
		}
	}

	private void LoadLevel()
	{
		// An empty target means no second stage is pending.
		if (!string.IsNullOrEmpty(levelToLoadAfrterLoadingScene))
		{
			CommonGameObject.Instance.FreeMemory();

			int freeMemory = StoreKitBinding.GetFreeMemory();
			// The Menu scene skips the memory check. Any other level needs at least
			// MinMemoryToLoadLevel free after FreeMemory.
			if (freeMemory >= Options.MinMemoryToLoadLevel || levelToLoadAfrterLoadingScene == Level.Menu.ToString())
			{
				LoadLevelAsync = Application.LoadLevelAsync(levelToLoadAfrterLoadingScene);
				levelToLoadAfrterLoadingScene = string.Empty;
			}
			else
			{
				// On low memory the event is logged, an alert shows the free and required amounts,
				// and the menu is loaded; the menu passes the check.
				StoreKitBinding.LogEvent("NotEnoughMemory");
				AlertHelper.AddAlertWindow(
					LocalizationManager.ToLocalizedString(LocalizationKey.Notification),
					string.Format(
						LocalizationManager.ToLocalizedString(LocalizationKey.NotEnoughMemory), freeMemory, Options.MinMemoryToLoadLevel));
				levelToLoadAfrterLoadingScene = string.Empty;
				GoToMenu();
			}
		}
	}

	private void StartGame()
	{
		print("StartGame isNeedToStartGame=" + isNeedToStartGame);
		// Runs only once per request because the flag is cleared first. A loaded mission
		// description picks the training level, otherwise the network level.
		if (isNeedToStartGame)
		{
			isNeedToStartGame = false;
			if (IsTrainingLoaded)
			{
				GameContent.Instance.LoadTrainingLevel();
			}
			else
			{
				GameContent.Instance.LoadNetworkLevel();
			}

			DialogsHelper.CurrentDialog = GameDialog.Game;
		}
	}

	private void UpdateActiveGame()
	{
		// Both refreshes are throttled by their own timers, so calling them every frame is cheap.
		HighlightVisibleHelicopters();
		HighlightVisibleEnemies();
	}

	private void UpdateGame()
	{
		if (GameContent.Instance != null)
		{
			// Starting waits until a Photon game is joined or a training is loaded. Indicators
			// update only after the game is started and a helicopter exists.
			if (isNeedToStartGame && (PhotonNetworkManager.IsJoinedGame || IsTrainingLoaded))
			{
				StartGame();
			}
			else if (GameContent.Instance.IsHelicopterInstantiated)
			{
				UpdateActiveGame();
			}
		}
	}

	#endregion
}
