/*
 * Runs one game scene's round as a singleton component. Awake registers Instance, loads the map's
 * water and sets the camera range. LoadNetworkLevel or StartRound lead to LoadRound, then
 * InitializeRating, which spawns the local helicopter (and sometimes a bot) and creates the
 * PlayersRating for the round. Each frame, Update keeps the round's remaining time, refreshes and
 * broadcasts the rating, and drives a tournament pre-start countdown. When PlayersRating raises
 * RoundFinished, OnRoundFinished pays any stake and hands the rating string to PhotonRpcFunctions;
 * RpcRoundFinished then shows the results and drops the rating. The paused, countdown,
 * canLoadHelicopter and IsHelicopterInstantiated flags are shared by the pause, resume and spawn
 * paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Assets.Resources.Effects.Dirt.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.GUI;
using Assets.Scripts.GuiMenu;
using Assets.Scripts.MManager;
using Assets.Scripts.Utils;
using Assets.Plugins.Analytics;
using Assets.Plugins.GameCenter;
using Assets.Scripts.Utils.GameVideo;
using Assets.Scripts.Utils.Network;
using Assets.Scripts.World;
using Assets.Scripts.World.GameModes;
using Assets.Scripts.World.Players;
using Irrelevant.Assets.Scripts.GUI;
using Irrelevant.Assets.Scripts.Skins;
using Irrelevant.Assets.Scripts.Utils.Network;
using UnityEngine;
using Random = UnityEngine.Random;
using Irrelevant.Assets.Scripts.Menu;
using Irrelevant.Assets.Scripts.Utils;

public class GameContent : UnityBehaviour
{
	/// <summary>
	/// Seconds between refreshes of the rating's player list in UpdateRatingOnTimer.
	/// </summary>
	public const float UpdateRatingTimer = 1.5f;

	public static Irrelevant.Assets.Scripts.Utils.Network.ServerInformation ActiveServer { get; set; }
	public static bool Cinema = false;
	public static GameType GameTypeMission;
	/// <summary>
	/// The local player's helicopter GameObject, set by InstantiateMineHelicopter.
	/// </summary>
	public static GameObject Player;

	/// <summary>
	/// Wear of the pilot's helicopter, captured by LogEventStartRound so that LogEventEndRound can
	/// report how much it changed during the round.
	/// </summary>
	private static float helicopterWear;
	/// <summary>
	/// Scratch state for RaycastDownHit. It is static and overwritten on every call, so it only
	/// ever holds the last raycast.
	/// </summary>
	private static RaycastHit hit;
	private static LayerMask layerMask;
	private static int layermask;
	// The layers the world's own collisions test (Barrel, BulletWeapon): Water and Default, as in RaycastDownHit.
	public static int ClientMask { get { return ( 1 << LayerMask.NameToLayer( "Water" ) ) | ( 1 << LayerMask.NameToLayer( "Default" ) ); } }

	public GameObject AutoAimingRocket;
	public GameObject AutoAimingRocketSimple;
	public GameObject BaseExplosion;
	public GameObject Bullet;
	public GameObject BulletTrail;
	public GameObject BulletRed;
	public GameObject BulletUran;
	public GameObject BulletExplosion;
	/// <summary>
	/// Filled by AddChatMessage only while chat is not hidden. LoadRound empties it at each round
	/// start.
	/// </summary>
	public readonly List<ChatMessage> ChatMessages = new List<ChatMessage>();
	public GameObject Explosion;
	public GameObject FireExplosion;
	public GameObject ExplosiveExplosion;
	public GameObject ExplosionWater;
	public GameObject MissileNuclearExplosion;
	public GameObject GuiObject;

	public GameObject HelicopterAiBasePrefab;
	public GameObject HelicopterBasePrefab;
	public GameObject HelicopterExplosion;
	public GameObject HelicopterExplosionWater;
	/// <summary>
	/// Chooses the water prefab in Awake and enables the flare handling in SetFlaresOption for
	/// LaunchPadNight.
	/// </summary>
	public Level Map;
	/// <summary>
	/// Together with MapLimitMin, the box that OutWorld tests against and that bots from StartBot
	/// are limited to.
	/// </summary>
	public Vector3 MapLimitMax;
	public Vector3 MapLimitMin;
	public GameObject PvoExplosion;
	public Camera Render2TextureCamera;
	public GameObject Rocket;
	public GameObject RocketExplosion;
	public GameObject RocketFireExplosion;
	public GameObject RocketExplosiveExplosion;
	public GameObject RocketGG;
	public GameObject SeacraftExplosion;
	public GameObject TutorialGuiObject;

	public GameObject VehicleDestroyed;
	public GameObject VehicleDestroyedOldest;
	public GameObject VertibirdDestroyed;
	public MMission _Mission;
	public Camera _gameCamera;
	/// <summary>
	/// Set in Awake and cleared in ClearGameData. The static helpers check it for null, so they do
	/// nothing or return defaults once the scene is gone.
	/// </summary>
	public static GameContent Instance { get; private set; }

	/// <summary>
	/// Set by RpcStartRound when a round start arrives before this client may load it. StartRound
	/// then loads the round and LoadRound clears the flag.
	/// </summary>
	public bool CanLoadRound { get; private set; }

	/// <summary>
	/// Keeps InstantiateHelicopter and InstantiateSpectator from spawning twice. ClearGameData
	/// resets it when the scene ends.
	/// </summary>
	public bool IsHelicopterInstantiated { get; private set; }

	public bool IsPaused
	{
		get
		{
			return paused;
		}
	}

	public bool IsWaitingForRound
	{
		get
		{
			return GuiMenuInGamePause.Dialog == GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound;
		}
	}

	/// <summary>
	/// Created per round in InitializeRating. RpcRoundFinished checks it for rewards and sets it
	/// back to null.
	/// </summary>
	public MineHelicopterRoundRewards MineHelicopterRoundRewards { get; private set; }

	public int MyCrashesByThisRound
	{
		// Holds Profile.Pilot.Crashes as read in Awake. Nothing in this class changes it
		// afterwards.
		get
		{
			return myCrashesByThisRound;
		}
	}

	/// <summary>
	/// Non-null only between InitializeRating and RpcRoundFinished. Update, the sync methods and
	/// ClearGameData use that to tell whether a round is running.
	/// </summary>
	public PlayersRating PlayersRating { get; private set; }
	/// <summary>
	/// Set, together with GetGoldCount, by OnRoundFinished when the local player wins a paid round
	/// on a personal server.
	/// </summary>
	public bool ShowGetBankMessage { get; set; }

	public int GetGoldCount { get; set; }

	/// <summary>
	/// The master client broadcasts the rating every 15 seconds of unscaled time through
	/// SynkRatingOnTimer.
	/// </summary>
	private readonly ActionTimer synkRatingTimer = new ActionTimer(15.0f);
	private readonly ActionTimer updatePlayerRatingTimer = new ActionTimer(UpdateRatingTimer);

	/// <summary>
	/// Tears down the round's shared state. A PlayersRating that still exists means
	/// RpcRoundFinished never ran, so leaving an ordinary deathmatch at that point counts toward
	/// DeathMatchLeft. The profile is flushed before that increment, and Instance is cleared last
	/// so the checks above can still read it.
	/// </summary>
	public static void ClearGameData()
	{
		ProjectileFactory.RemoveProjectiles();
		Profile.SynchronizeWithPlayerPrefsImmediately();
		if (Instance != null)
		{
			Instance.IsHelicopterInstantiated = false;
			if (Instance.PlayersRating != null && !PlayerFactory.IsTrainingLoaded && !Instance.PlayersRating.IsTrainingFreeFlyMission && !Instance.PlayersRating.IsUserCustomServer)
			{
				switch (Options.GameType)
				{
					case GameType.Deathmatch:
						Profile.Pilot.DeathMatchLeft++;
						break;
				}
			}
		}

		Instance = null;
		AudioManager.ResetSoundCache();
	}

	public static void FlaresOptionChanged()
	{
		SetFlaresOption();
	}

	public static Quaternion GetRandomRotation()
	{
		// A yaw only, any way round, with no pitch or roll.
		return Quaternion.Euler(0, Random.Range(-180f, 180f), 0);
	}

	/// <summary>
	/// The bounds are inclusive. For example, with MapLimitMin.x at -1000, a point at x = -1000 is
	/// inside and x = -1000.5 is outside. Without an Instance every point counts as inside.
	/// </summary>
	public static bool OutWorld( Vector3 pos )
	{
        if (Instance != null)
        {
	        if (pos.x < Instance.MapLimitMin.x || pos.x > Instance.MapLimitMax.x ||
	            pos.y < Instance.MapLimitMin.y || pos.y > Instance.MapLimitMax.y ||
	            pos.z < Instance.MapLimitMin.z || pos.z > Instance.MapLimitMax.z)
	            return true;
        }

	    return false;
	}
	/// <summary>
	/// Every helicopter is paused, but hide only takes effect for local ones. Remote helicopters
	/// are always paused visible.
	/// </summary>
	public static void PauseAllHelicopters( bool hide = true )
	{
		var helicopters = FindObjectsOfType( typeof( Helicopter ) );
		foreach ( var helicopter in helicopters )
		{
			( helicopter as Helicopter ).Pause( ( helicopter as Helicopter ).IsLocal && hide );
		}
	}

	public static void ResumeAllHelicopters()
	{
		var helicopters = FindObjectsOfType( typeof( Helicopter ) );
		foreach ( var helicopter in helicopters )
		{
			( helicopter as Helicopter ).Resume();
		}
	}

	public
		static void SetCameraView( Helicopter helicopter )
	{
		var camera = Camera.main.GetComponent<CameraThirdPerson>();
		camera.Init( helicopter );
	}
	
	/// <summary>
	/// Casts 200 units straight down against Water and Default, rebuilding the mask on each call.
	/// With the built-in layers (Water 4, Default 0) the mask is 16 + 1 = 17. A miss returns a
	/// default RaycastHit, whose collider is null and distance 0, so callers must check for that.
	/// </summary>
	public static RaycastHit RaycastDownHit( Vector3 from )
	{		
		layermask =  0;
		layerMask = LayerMask.NameToLayer( "Water" );
		layermask = 1 << layerMask.value;
		layerMask = LayerMask.NameToLayer( "Default" );
		// The & 0x1F keeps the shift count within 0 to 31.
		layermask = layermask + ( 1 << ( layerMask.value & 0x1F ) );
			
		if( Physics.Raycast(from, Vector3.down, out hit, 200f, layermask )) {
			return hit;
		}
		return new RaycastHit();
	}
	
	/// <summary>
	/// When the profile hides chat, the message is dropped entirely: it is neither stored nor
	/// shown. Otherwise it is shown for 5 seconds in the sender's colour.
	/// </summary>
	public void AddChatMessage( int userId, string message )
	{
		if ( !Profile.ProfileData.HideChat )
		{
			ChatMessages.Add( new ChatMessage { UserId = userId, Message = message } );

			GuiManager.Instance.AddMessage( message, GuiColorManager.GetColorById(userId), 5.0f );
		}
	}



	/// <summary>
	/// Bots get a random user id from 1000 to 99999 and the lowest rank that can fly the model.
	/// Passing Vector3.zero as the position means "use a respawn point for this id", so a bot can
	/// never be placed exactly at the origin.
	/// </summary>
	public HelicopterAI CreateBot( HelicopterModelType modelType, Vector3 position, Team botTeam, Irrelevant.Assets.Scripts.Menu.ComplexityDegree complexityDegree )
	{
		var minRank = RankHelper.GetMinRankForHelicopter( modelType );

		var userId = Random.Range( 1000, 100000 );

		if ( position == Vector3.zero )
			position = RespawnManager.Instance.GetRespawnPoint( userId );

		var go = (GameObject)Instantiate( HelicopterAiBasePrefab, position, GetRandomRotation() );
		var helicopterAi = go.GetComponent<HelicopterAI>();

	    // Random.Range with ints excludes the upper bound, so the name index always stays within
	    // BotNames.
	    helicopterAi.Init( modelType, Skin.Default, userId, HelicopterAI.BotNames[Random.Range(0, HelicopterAI.BotNames.Count)], botTeam, minRank, -1, string.Empty, false, true, 0 );

	    helicopterAi.ComplexityDegree = complexityDegree;

		return helicopterAi;
	}

	public void DeactivateGui()
	{
		GuiMenuCursor.ShowCursor = false;
		GuiObject.SetActive( false );
	}

	/// <summary>
	/// The calibration screen takes precedence over the pause menu. Neither shows while a level is
	/// loading, but alerts are drawn in every case.
	/// </summary>
	public void DoGui()
	{
		if ( CommonGameObject.Instance != null && GUI.skin != CommonGameObject.Instance.Skin )
		{
			GUI.skin = CommonGameObject.Instance.Skin;
		}
		if ( GuiMenuLoadingLevel.NeedToCalibrate )
		{
			GuiMenuLoadingLevel.OnGui();
		}
		else if ( !GuiMenuLoadingLevel.IsLoading )
		{
			GuiMenuInGamePause.OnGui();
		}
		AlertHelper.OnGui();
	}

	public void HidePausedDialog()
	{
		OnResumeClick();
	}

	/// <summary>
	/// Starts a round's scoring. The remaining time is GameTime minus the time elapsed since
	/// StartTime; for example 600 - (1150 - 1000) = 450 s. A non-positive result is only logged.
	/// The rating comes from the current tournament (synced to startRating when one is given), from
	/// an auto-loaded tournament, or from the helicopters in the scene.
	/// </summary>
	public void InitializeRating( string startRating )
	{
		Logger.Log("InitializeRating startRating=" + startRating);
		if ( !PlayerFactory.IsTrainingFreeFlyMission && !PhotonNetworkManager.IsUserCustomServer )
		{
			switch ( Options.GameType )
			{
				case GameType.Deathmatch:
					Profile.Pilot.DeathMatchJoined++;
					break;
			}
		}
		// InstantiateHelicopter resets this flag, but only if it actually spawns a helicopter. So
		// it stays true only when a helicopter already exists.
		canLoadHelicopter = true;

		var leftTime = (float)( Options.GameTime - ( PhotonNetwork.time - Options.StartTime ) );

		if ( leftTime <= 0 )
		{
			Debug.LogError( string.Format( "{0} - ({1} - {2}) = {3}", Options.GameTime, PhotonNetwork.time, Options.StartTime, leftTime ) );
		}

        InstantiateHelicopter();
		GuiManager.Instance.SetShowTeamColors( false );
		if ( NetworkManager.CurrentTournamentGame != null )
		{
			PlayersRating = new PlayersRating( NetworkManager.CurrentTournamentGame );
		    Logger.Log("created reating for " + NetworkManager.CurrentTournamentGame.Players);
            if (!string.IsNullOrEmpty(startRating))
            {
                PlayersRating.SynkRating(startRating, leftTime);
                Logger.Log("SynkRating");
            }
        }
		else if ( AutoLoadedServer.TournamentGame != null )
			PlayersRating = new PlayersRating( AutoLoadedServer.TournamentGame );
		else
		{
		    Logger.Log("created reating for " + PlayerFactory.GetHelicoptersList().Count);
            PlayersRating = new PlayersRating(PlayerFactory.GetHelicoptersList(), leftTime, startRating);
		}
		LogEventStartRound();
		// Each round gets a fresh PlayersRating, so this subscription is made once per rating
		// object.
		PlayersRating.RoundFinished += OnRoundFinished;
		PlayersRating.IsUserCustomServer = PhotonNetworkManager.IsUserCustomServer;

		MineHelicopterRoundRewards = new MineHelicopterRoundRewards();
	}

	/// <summary>
	/// A non-master client spawns its helicopter when training or when InitializeRating has allowed
	/// it (except in video missions); otherwise it starts a round if it has joined. The master
	/// either waits for a future tournament start or starts at once.
	/// </summary>
	public void LoadNetworkLevel()
	{
		MissionManager.Instance.Enabled = false;

		if ( !PhotonNetwork.isMasterClient )
		{
			if ( PlayerFactory.IsTrainingLoaded || canLoadHelicopter )
			{
				if ( !( PlayerFactory.MissionDescription is MissionDescriptionVideo ) )
					InstantiateHelicopter();
			}
			else if ( PhotonNetworkManager.IsJoinedGame )
				StartRound();
		}
		else if ( NetworkManager.IsConnectedToTournamentServer && Options.StartTime > PhotonNetwork.time )
		{
			// A tournament game joined before its start waits for it on the wait-for-round screen.
			Options.NextStartTime = Options.StartTime - PhotonNetwork.time;
			ShowWaitForRoundDialog();
			// Invoke finds the method by name, so renaming StartRound breaks this delayed call.
			Invoke( "StartRound", (float)Options.NextStartTime );
		}
		else
		{
			StartRound();
		}
	}

	public void LoadTrainingLevel()
	{
		LoadNetworkLevel();
		// Free flight is a round against the bot; the tutorial and the missions run their stages.
		if ( !PlayerFactory.IsTrainingFreeFlyMission )
			MissionManager.Instance.InitMission();
	}

	/// <summary>
	/// On the mission-complete or round-result dialogs this only clears paused. Otherwise it opens
	/// the menu, stops the mission and PVO rockets in training, pauses local helicopters without
	/// hiding them, hides the HUD and stops looped sounds. OnApplicationPause also reaches this
	/// method.
	/// </summary>
	public void OnPauseClick()
	{
		if ( GuiMenuInGamePause.Dialog == GuiMenuInGamePauseDialog.SingleplayerComplete ||
			GuiMenuInGamePause.Dialog == GuiMenuInGamePauseDialog.MultiplayerPauseRoundResult )
		{
			paused = false;
		}
		else
		{
			ActivateGui();
			if ( PlayerFactory.IsTrainingLoaded )
			{
				MissionManager.Instance.Enabled = false;
				PausePvoObjects();
			}
			foreach ( var helicopter in PlayerFactory.HelicoptersInScene )
			{
				if ( helicopter.IsLocal )
				{
					helicopter.Pause( false );
				}
			}
			GuiManager.Instance.HideGuiElements();
			paused = true;
			AudioManager.StopPlayAllLoopedSounds();
		}
	}

	public void IntroCameraGuiPause()
	{
		paused = !paused;
	}

	/// <summary>
	/// Allows LoadNetworkLevel to spawn the helicopter on a non-master client. Set in
	/// InitializeRating.
	/// </summary>
	private bool canLoadHelicopter;
	
	/// <summary>
	/// The single bot from LoadBot. DestroyBot removes it before a new one is made.
	/// </summary>
	private HelicopterAI currentBot;
	private int myCrashesByThisRound;
	private bool paused;
	private bool showMissionCompleteDialog;
	private bool useSp;

	/// <summary>
	/// True while a tournament's pre-start countdown holds the local helicopters. While it is set,
	/// OnResumeClick leaves the helicopters paused.
	/// </summary>
	public bool countdown = false;

	/// <summary>
	/// Unlike OnPauseClick, this also hides the local helicopter, because PauseAllHelicopters hides
	/// by default.
	/// </summary>
	public void ShowMissionCompleteDialog()
	{
		GuiMenuInGamePause.Dialog = GuiMenuInGamePauseDialog.SingleplayerComplete;
		ActivateGui();
		PauseAllHelicopters();
	}

	public void ShowWaitForRoundDialog()
	{
		GuiMenuInGamePause.Dialog = GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound;
		GuiMenuInGameMultiplayerWaitForRound.Initialize();
		ActivateGui();
	}

	/// <summary>
	/// A random model at Hard difficulty, placed at a respawn point and limited to the map bounds.
	/// </summary>
	public HelicopterAI StartBot()
	{
		var helicopterAi = CreateBot( GetHelicopterModelType(), Vector3.zero, Team.Undefined, Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard );

		helicopterAi.MinPositions = MapLimitMin;
		helicopterAi.MaxPositions = MapLimitMax;
		return helicopterAi;
	}

	/// <summary>
	/// The master of a joined game, or free flight, starts the round through PhotonRpcFunctions.
	/// Any other client loads the round only if RpcStartRound has already flagged it.
	/// </summary>
	public void StartRound()
	{
		if ( ( PhotonNetworkManager.IsJoinedGame && PhotonNetwork.isMasterClient ) ||
			PlayerFactory.IsTrainingFreeFlyMission )
		{
			PhotonRpcFunctions.StartRound();
		}
		else if ( CanLoadRound )
		{
			LoadRound();
		}
	}

	private static HelicopterModelType GetHelicopterModelType()
	{
		// The integer Range excludes 20, so the model type is cast from 0 through 19.
		return (HelicopterModelType)Random.Range( 0, 20 );
	}

	/// <summary>
	/// Resource paths for Resources.Load. Maps not listed get an invisible water prefab.
	/// </summary>
	private static string GetWaterPrefab( Level map )
	{
		switch ( map )
		{
			case Level.MexicanGulf:
				return "Prefabs/WaterPrefab_map_mg";

			case Level.HongKong:
				return "Prefabs/WaterPrefab_map_hk";

			case Level.GreatIndustry:
				return "Prefabs/WaterPrefab_map_gi";

			case Level.IceCanyon:
				return "Prefabs/WaterPrefab_map_ic";

			case Level.Hoover:
				return "Prefabs/WaterPrefab_map_hd";

			case Level.Islands:
				return "Prefabs/WaterPrefab_map_is";

			default:
				return "Prefabs/water invisible";
		}
	}

	private static void PausePvoObjects()
	{
		var pvoObjects = FindObjectsOfType( typeof( PvoRocketObject ) );
		foreach ( var pvoObject in pvoObjects )
		{
			( pvoObject as PvoRocketObject ).Enabled = false;
		}
	}

	private static void ResumePvoObjects()
	{
		var pvoObjects = FindObjectsOfType( typeof( PvoRocketObject ) );
		foreach ( var pvoObject in pvoObjects )
		{
			( pvoObject as PvoRocketObject ).Enabled = true;
		}
	}

	/// <summary>
	/// Every helicopter is resumed, but only local ones are respawned.
	/// </summary>
	private static void RespawnAllHelicopters()
	{
		var helicopters = FindObjectsOfType( typeof( Helicopter ) );
		foreach ( var temp in helicopters )
		{
			var helicopter = temp as Helicopter;
			helicopter.Resume();
			if ( helicopter.IsLocal )
			{
				helicopter.Respawn();
			}
		}
	}

	private static void LogEventStartRound()
	{
		// Formatting with the invariant culture gives for example "lvl3" whatever the device
		// locale.
		var level = "lvl" + ( (int)Profile.Pilot.Rank ).ToString( CultureInfo.InvariantCulture );
		helicopterWear = Profile.Pilot.Helicopter.Wear;
		if ( PlayerFactory.IsTrainingFreeFlyMission )
		{
			Analytics.LogEvent( "Offline", "of_start", level + "_gold", (long)Profile.Pilot.Gold );
			Analytics.LogEvent( "Offline", "of_start", level + "_silver", (long)Profile.Pilot.Money );
		}
		else
		{
			Analytics.LogEvent( "Online", "on_start", level + "_gold", (long)Profile.Pilot.Gold );
			Analytics.LogEvent( "Online", "on_start", level + "_silver", (long)Profile.Pilot.Money );
		}
	}

	/// <summary>
	/// Reports the wear change in hundredths. For example, 0.30 at the start and 0.25 now gives 5.
	/// </summary>
	private static void LogEventEndRound()
	{
		var level = "lvl" + ( (int)Profile.Pilot.Rank ).ToString( CultureInfo.InvariantCulture );
		var wear = Mathf.RoundToInt( ( helicopterWear - Profile.Pilot.Helicopter.Wear ) * 100f );
		Analytics.LogEvent( PlayerFactory.IsTrainingFreeFlyMission ? "Offline" : "Online", PlayerFactory.IsTrainingFreeFlyMission ? "of_end" : "on_end", level, wear );
	}

	public void DefineGameCamera( Camera input )
	{
		_gameCamera = input;
	}

	/// <summary>
	/// PvoExplosion and RocketGG load the same prefab.
	/// </summary>
	public void LoadGameContent()
	{
		PvoExplosion = (GameObject)Resources.Load( "Prefabs/Effects/eff PlayerArtillery hit ground" );
		RocketGG = (GameObject)Resources.Load( "Prefabs/Effects/eff PlayerArtillery hit ground" );
		BaseExplosion = (GameObject)Resources.Load( "Prefabs/Effects/eff base_explosion" );
		SeacraftExplosion = (GameObject)Resources.Load( "Prefabs/Effects/eff seacraft_water" );
		VehicleDestroyed = (GameObject)Resources.Load( "Objects/Missions/Prefabs/damagedvehicle" );
		VehicleDestroyedOldest = (GameObject)Resources.Load( "Objects/Missions/Prefabs/damagedvehicleoldest" );
		VertibirdDestroyed = (GameObject)Resources.Load( "Objects/Missions/Prefabs/damagedvertibird" );
	}

	public void DestroyBot()
	{
		if ( currentBot != null )
		{
			Destroy( currentBot.gameObject );
			currentBot = null;
		}
	}

	/// <summary>
	/// Runs LoadBot as a coroutine, so the bot appears about a second later and only on the master.
	/// </summary>
	public void CreateBot()
	{
		StartCoroutine( LoadBot() );
	}

	/// <summary>
	/// If a start arrives while not joined to a game, after the helicopter exists and outside free
	/// flight, it is deferred through CanLoadRound. Otherwise the round loads at once.
	/// </summary>
	public void RpcStartRound()
	{
		if ( !PhotonNetworkManager.IsJoinedGame && IsHelicopterInstantiated && !PlayerFactory.IsTrainingFreeFlyMission )
		{
			CanLoadRound = true;
		}
		else
		{
			LoadRound();
		}
	}
	
	/// <summary>
	/// Ignored when no round is running.
	/// </summary>
	public void RpcSynkRating( string ratingString, float leftTime )
	{
		if ( PlayersRating != null )
			PlayersRating.SynkRating( ratingString, leftTime );
	}

	/// <summary>
	/// Does nothing without a rating, so a repeated result is ignored. Rewards are checked only for
	/// ordinary rounds (no mission, no custom server, no tournament). Experience is calculated
	/// before PlayersRating is cleared. The master then sets the room property "cjg" to false.
	/// </summary>
	public void RpcRoundFinished( string ratingString )
	{
		if ( PlayersRating != null )
		{
			Options.NextStartTime = 0;
			paused = false;

			GuiMenuInGamePause.Dialog = GuiMenuInGamePauseDialog.MultiplayerPauseRoundResult;
			if ( MineHelicopterRoundRewards != null )
			{
				if ( PlayerFactory.MissionDescription == null && !PlayersRating.IsUserCustomServer && !PlayersRating.IsTournament )
					MineHelicopterRoundRewards.CheckRewards();
				MineHelicopterRoundRewards = null;
			}

			Team winnerTeam;
			var results = PlayersRating.CalculateExperience( ratingString, out winnerTeam );
			GuiMenuInGameMultiplayerRoundResult.Initialize( results, PlayersRating.IsUserCustomServer, PlayersRating.Tournament );
			PlayersRating = null;
			
			GameCenterManager.ReportScore("grp.onlineFrags", Profile.Pilot.FragsOnPlayers);
			GameCenterManager.ReportScore("grp.onlineVictories", Profile.Pilot.DeathMatchWonNotOnlyBot);
			// Integer division reports whole minutes of flight time.
			GameCenterManager.ReportScore("grp.flightTime", Profile.Pilot.FlightSeconds / 60);

			LogEventEndRound();

			PauseAllHelicopters();
			GuiManager.Instance.HideGuiElements();
			CommonGameObject.Instance.FreeMemory();

			if ( PhotonNetwork.isMasterClient )
			{
				var room = PhotonNetwork.room;
				var hashtable = new ExitGames.Client.Photon.Hashtable();
				hashtable.Add( "cjg", false );
				room.SetCustomProperties( hashtable );
			}

			ActivateGui();
		}
	}

	/// <summary>
	/// The old bot is removed before the one-second wait, so at most one bot exists. If this client
	/// is no longer master after the wait, none is created.
	/// </summary>
	private IEnumerator LoadBot()
	{
		DestroyBot();
		yield return new WaitForSeconds( 1 );
		if ( PhotonNetwork.isMasterClient )
		{
			currentBot = StartBot();
		}
	}

	/// <summary>
	/// Clears chat and the deferred-start flag, respawns local helicopters and builds a new rating
	/// without a starting rating string.
	/// </summary>
	public void LoadRound()
	{
		ChatMessages.Clear();
		CanLoadRound = false;
		GuiMenuInGamePause.Dialog = GuiMenuInGamePauseDialog.MultiplayerPauseStatistics;

		RespawnAllHelicopters();
		InitializeRating(null);
		GuiManager.Instance.ShowGuiElements();
	}

	/// <summary>
	/// Player data from the previous scene is kept only for tournament play. Cached textures are
	/// cleared, and IRCMManager is added only when it is missing, so there is one per object.
	/// </summary>
	protected override void Awake()
	{
		Instance = this;
		if ( !NetworkManager.IsConnectedToTournamentServer && AutoLoadedServer.TournamentGame == null )
		{
			PlayerFactory.ClearGameData();
		}
		LoadWater();
		paused = false;
		myCrashesByThisRound = Profile.Pilot.Crashes;

		if ( CommonGameObject.Instance != null )
		{
			CommonGameObject.Instance.MenuAndGameTextures.Clear( false );
			CommonGameObject.Instance.LoadingLevelTextures.Clear( GuiMenuManager.Instance == null );
		}
		if ( GuiMenuManager.Instance != null )
		{
			GuiMenuManager.Instance.MainMenuTextures.Clear( true );
		}

		SetCameraDepth();
		if ( gameObject.GetComponent<IRCMManager>() == null )
		{
			gameObject.AddComponent<IRCMManager>();
		}
	}
	
	/// <summary>
	/// Pauses video capture after more than one unscaled second without helicopters, and resumes it
	/// as soon as any helicopter appears.
	/// </summary>
	protected void LateUpdate()
	{
		if (Instance != null)
		{
			if (PlayerFactory.HelicoptersInScene.Count == 0)
			{
				timeWithoutHelicopters += Time.unscaledDeltaTime;
				if (timeWithoutHelicopters>1)
				{
					VideoHelper.Pause();
				}
			}
			else
			{
				VideoHelper.Resume();
				timeWithoutHelicopters = 0;
			}
		}
	}

	private float timeWithoutHelicopters;
	protected void OnApplicationPause()
	{
		OnPauseClick();
	}

	protected void OnDestroy()
	{
		ClearGameData();
	}

	/// <summary>
	/// Training other than free flight opens on the single-player options dialog; other modes open
	/// on statistics. The menu stays open only for calibration or when the dialog is already the
	/// wait-for-round one.
	/// </summary>
	protected override void Start()
	{
		if ( CommonGameObject.Instance != null )
			CommonGameObject.Instance.OldRank = Profile.Pilot.Rank;

		Profile.SynchronizeWithPlayerPrefsOnDemandOnly = true;
		if ( PlayerFactory.IsTrainingLoaded && !PlayerFactory.IsTrainingFreeFlyMission )
		{
			GuiMenuInGamePause.Dialog = GuiMenuInGamePauseDialog.SingleplayerOptions;
		}
		else
		{
			GuiMenuInGamePause.Dialog = GuiMenuInGamePauseDialog.MultiplayerPauseStatistics;
		}

		if ( CommonGameObject.Instance != null )
		{
			CommonGameObject.Instance.DeactivateGui();
		}

		if ( GuiMenuLoadingLevel.NeedToCalibrate )
		{
			ActivateGui();
		}
		else if ( GuiMenuInGamePause.Dialog != GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound )
		{
			DeactivateGui();
		}

		AudioManager.ResetSoundCache();
		SetFlaresOption();
	}

	/// <summary>
	/// Acts only on LaunchPadNight. It adds or removes the main camera's FlareLayer component
	/// (found by name) to match the profile's flare setting.
	/// </summary>
	private static void SetFlaresOption()
	{
		if ( Instance != null && Instance.Map == Level.LaunchPadNight )
		{
			if ( !Profile.ProfileData.UseFlares )
			{
				if ( Camera.main.gameObject.GetComponent( "FlareLayer" ) != null )
				{
					Destroy( Camera.main.gameObject.GetComponent( "FlareLayer" ) );
				}
			}
			else if ( Camera.main.gameObject.GetComponent( "FlareLayer" ) == null )
			{
				Camera.main.gameObject.AddComponent( "FlareLayer" );
			}
		}
	}

	/// <summary>
	/// Each frame: updates the menu or locks the desktop cursor, handles pause input, and, while a
	/// rating exists with time left at or above zero, refreshes and syncs it and recomputes the
	/// remaining time.
	/// </summary>
	protected override void Update()
	{
		if ( Instance != null )
		{
			if ( GuiObject.activeSelf )
			{
				GuiMenuInGamePause.Update();
			}
			else
			{
				if (!Version.IsMobileOs && !Screen.lockCursor)
				{
					Screen.lockCursor = true;
				}
			}

			GuiMenuInGameMultiplayerChat.UpdateChatSendMessageTimer();

			if ( GuiManager.Instance != null && GuiManager.Instance.IsPauseMenuPressed )
			{
				OnPauseClick();
			}

            if ( PlayersRating != null && PlayersRating.LeftGameTime >= 0f )
            {
                if ( PlayersRating.LeftGameTime > 0 )
                {
                    UpdateRatingOnTimer();

                    SynkRatingOnTimer();
                }

                // In joined games time comes from clocks. For a tournament it is UTC start plus
                // Duration minutes minus now; otherwise it is the Photon time against StartTime.
                if ( PhotonNetworkManager.IsJoinedGame )
                {
                    if ( AutoLoadedServer.TournamentGame != null )
                    {
                        var startTime = AutoLoadedServer.TournamentGame.StartTime;

                        if ( DateTime.UtcNow >= startTime )
                        {
                            var duration = AutoLoadedServer.TournamentGame.Duration * 60;

                            var dt = startTime.AddSeconds( duration ) - DateTime.UtcNow;

                            PlayersRating.SetLeftTime( ( float )dt.TotalSeconds );
                        }
                    }
                    else
                    {
                        var leftTime = (float)(Options.GameTime - (PhotonNetwork.time - Options.StartTime));
                        PlayersRating.SetLeftTime(leftTime);
                        if (!paused)
                        {
                            // More time left than the tournament's length means the round has not
                            // begun. For example, with Duration 10 and leftTime 615, the countdown
                            // shows 15 and local helicopters stay paused.
                            if (NetworkManager.IsConnectedToTournamentServer && NetworkManager.CurrentTournamentGame.Duration*60 < leftTime)
                            {
                                countdown = true;
                                foreach (var helicopter in PlayerFactory.HelicoptersInScene)
                                {
                                    if (helicopter.IsLocal)
                                    {
                                        helicopter.Pause(false);
                                    }
                                }
                                GuiManager.Instance.HideGuiElements();
                                GuiManager.Instance.ShowGuiElements();
                                GuiManager.Instance.SetCountdown(((int) leftTime - NetworkManager.CurrentTournamentGame.Duration*60).ToString());
                            }
                            else if (countdown)
                            {
                                countdown = false;
                                GuiManager.Instance.ShowGuiElements();
                                foreach (var helicopter in PlayerFactory.HelicoptersInScene)
                                {
                                    if (helicopter.IsLocal)
                                    {
                                        helicopter.Resume();
                                    }
                                }
                            }
                        }
                    }
                }
                else if ( !paused || !PlayerFactory.IsTrainingFreeFlyMission )
                {
                    PlayersRating.Tick(Time.unscaledDeltaTime);
                }
            }

			CheckEscapeKey();
		}
	}


	/// <summary>
	/// Escape (on desktop), a gamepad pause button or an Apple controller's pause toggles the pause
	/// menu, except while the loading screen shows. Resume goes through the single-player or
	/// multiplayer handler depending on the mode.
	/// </summary>
	private void CheckEscapeKey()
	{
		if ((!Version.IsMobileOs && Input.GetKeyDown(KeyCode.Escape))
		    || (JoystickGameController.IsHasKnowPads && JoystickGameController.isPressed(ControllerButtons.PAUSE))
		    || (GameControllerApple.IsConnected && GameControllerApple.IsPause))
		{
			if (!GuiMenuLoadingLevel.IsShowing)
			{
				if (paused)
				{
					if (PlayerFactory.IsTrainingLoaded)
					{
						GuiMenuInGamePause.OnSingleplayerResumeClick();
					}
					else
					{
						GuiMenuInGamePause.OnMultiplayerResumeClick();
					}
				}
				else
				{
					OnPauseClick();
				}
			}
		}
	}

	/// <summary>
	/// Shows the cursor and pause GameObject and initialises the pause menu. Used by every path
	/// that opens the in-game menu.
	/// </summary>
	private void ActivateGui()
	{
		GuiMenuCursor.ShowCursor = true;
		GuiObject.SetActive( true );
		GuiMenuInGamePause.Initialize();
        Logger.Log("ActivateGui");
	}

	/// <summary>
	/// Spawns at most once per scene. A bot is added only outside tournament servers and only in
	/// free games (GameCost 0).
	/// </summary>
	private void InstantiateHelicopter()
	{
        MonoBehaviour.print("InstantiateHelicopter");
		if ( !IsHelicopterInstantiated )
		{
			canLoadHelicopter = false;
			IsHelicopterInstantiated = true;

			InstantiateMineHelicopter( PlayerFactory.RespawnPoint, GetRandomRotation() );

			if ( !NetworkManager.IsConnectedToTournamentServer && Options.GameCost == 0 )
				CreateBot();
		}
	}

	/// <summary>
	/// In training the player is always Team1. The audio listener is attached under the helicopter
	/// body's parent so that sound follows the helicopter.
	/// </summary>
	private void InstantiateMineHelicopter( Vector3 position, Quaternion rotation )
	{
		canLoadHelicopter = false;
		IsHelicopterInstantiated = true;

		var go = InstantiateObject( "Objects/Helicopters/Prefabs/HelicopterBasePrefab", position, rotation );
		var h = go.GetComponent<Helicopter>();
		h.Init( Profile.Pilot.HelicopterModelType, Profile.Pilot.Helicopter.SelectedSkin, PlayerFactory.UserId, Profile.Pilot.Name, PlayerFactory.IsTrainingLoaded ? Team.Team1 : PlayerFactory.PlayerTeam, Profile.Pilot.Rank, Profile.UserId, Profile.FBUserId, Profile.Pilot.HasVipStatus, true, Profile.Pilot.Helicopter.StickerId );
		h.StoreHelicopterOptions();

		SetCameraView( h );

		Player = go;
		CommonGameObject.Instance.AudioListenerObject = (GameObject)Instantiate( Resources.Load( "Objects/AudioObjects/Prefabs/AudioListenerObject" ) );
		CommonGameObject.Instance.AudioListenerObject.transform.parent = h.Model.Body.parent;
		CommonGameObject.Instance.AudioListenerObject.transform.localPosition = new Vector3( 0, 0, 0 );
	}

	/// <summary>
	/// Attaches the audio listener to the main camera instead of to a helicopter. It uses the same
	/// spawn-once flags as InstantiateHelicopter.
	/// </summary>
	private void InstantiateSpectator()
	{
        MonoBehaviour.print("InstantiateSpectator");
		if ( !IsHelicopterInstantiated )
		{
			canLoadHelicopter = false;
			IsHelicopterInstantiated = true;

			CommonGameObject.Instance.AudioListenerObject = (GameObject)Instantiate( Resources.Load( "Objects/AudioObjects/Prefabs/AudioListenerObject" ) );
			CommonGameObject.Instance.AudioListenerObject.transform.parent = Camera.main.transform;
			CommonGameObject.Instance.AudioListenerObject.transform.localPosition = new Vector3( 0, 0, 0 );
		}
	}

	/// <summary>
	/// If the prefab has a child named "water", its height is flattened to 0.001. The reflection
	/// level follows the profile.
	/// </summary>
	private void LoadWater()
	{
		var waterPrefab = GetWaterPrefab( Map );
		var water = (GameObject)Instantiate( Resources.Load( waterPrefab ) );
		var t = water.transform.Find( "water" );
		if ( t )
		{
			t.localScale = new Vector3( t.localScale.x, 0.001f, t.localScale.z );
		}
		WaterReflectionHelper.ChangeWaterReflectionLevel( Profile.ProfileData.WaterReflectionLevel );
	}

	/// <summary>
	/// Reached through HidePausedDialog. Mission logic and PVO rockets resume only in training, and
	/// helicopters are left paused while a countdown runs.
	/// </summary>
	private void OnResumeClick()
	{
		DeactivateGui();
		CommonGameObject.Instance.MenuAndGameTextures.Clear( true );
		if ( PlayerFactory.IsTrainingLoaded )
		{
			MissionManager.Instance.Enabled = true;
			ResumePvoObjects();
		}
		if (countdown == false)
		{
			var helicopters = FindObjectsOfType( typeof( Helicopter ) );
			foreach ( var helicopter in helicopters )
			{
				( helicopter as Helicopter ).Resume();
			}
			GuiManager.Instance.ShowGuiElements();
		}
		paused = false;
	}

    /// <summary>
    /// On a personal server with a stake, the first row of the rating table wins. If that row is
    /// the local profile's helicopter, it earns GameCost times (1 + non-local helicopters); for
    /// example, 10 × (1 + 3) = 40 gold. The rating string is then sent when joined, in free flight,
    /// or when no other client is in the room.
    /// </summary>
    private void OnRoundFinished(object sender, EventArgs e)
	{
		ShowGetBankMessage = false;
		GetGoldCount = 0;

		if ( PhotonNetworkManager.ConnectedToServerType == ServerType.Personal )
		{
			if ( Options.GameCost > 0 )
			{
				Team winnerTeam;
				var table = PlayersRating.GetRatingTable( out winnerTeam );
				if ( table != null && table.Count > 0 )
				{
					var winner = table[ 0 ];
					var helicopters = (Helicopter[])FindObjectsOfType( typeof( Helicopter ) );

					foreach ( var helicopter in helicopters )
					{
						if ( helicopter.UserOrderNamber == winner.Key && helicopter.ProfileUserId == Profile.UserId )
						{
							var players = 1;
							foreach ( var helicopter1 in helicopters )
							{
								if ( !helicopter1.IsLocal )
									players++;
							}
							Profile.Pilot.Gold += Options.GameCost * players;
							GetGoldCount = Options.GameCost * players;
							ShowGetBankMessage = true;
						}
					}
				}
			}
		}
		
		if ( PhotonNetworkManager.IsJoinedGame || PlayerFactory.IsTrainingFreeFlyMission || !PhotonNetwork.isNonMasterClientInRoom )
		{
			var ratingString = PlayersRating.GetRatingString();
			PhotonRpcFunctions.RoundFinished( ratingString );
		}

		ProjectileFactory.RemoveProjectiles();
	}
	
	/// <summary>
	/// Far plane is 10000 units on HD-capable devices and 5000 otherwise.
	/// </summary>
	private void SetCameraDepth()
	{
		Camera.main.nearClipPlane = 5;
		Camera.main.farClipPlane = Options.IsHdCapable ? 10000f : 5000f;
	}

	/// <summary>
	/// Sends the current rating and remaining time, only while a round runs in a joined game.
	/// </summary>
	private void SynkRating()
	{
		if ( PlayersRating != null && PhotonNetworkManager.IsJoinedGame )
		{
			var ratingString = PlayersRating.GetRatingString();
			var leftTime = PlayersRating.LeftGameTime;
			PhotonRpcFunctions.SynkRating( ratingString, leftTime );
		}
	}

	/// <summary>
	/// Only the master of a joined game advances this timer. It broadcasts, then restarts the
	/// 15-second wait.
	/// </summary>
	private void SynkRatingOnTimer()
	{
		if ( !PhotonNetworkManager.IsJoinedGame || !PhotonNetwork.isMasterClient || !synkRatingTimer.Tick(Time.unscaledDeltaTime) )
			return;

		SynkRating();
		synkRatingTimer.ResetTimer();
	}

	/// <summary>
	/// Refreshes the rating's helicopter list every UpdateRatingTimer seconds of unscaled time.
	/// </summary>
	private void UpdateRatingOnTimer()
	{
		if ( !updatePlayerRatingTimer.Tick(Time.unscaledDeltaTime) )
		{
			return;
		}

		PlayersRating.UpdatePlayers( PlayerFactory.GetHelicoptersList() );
		updatePlayerRatingTimer.ResetTimer();
	}
}
