using System;
using System.Collections.Generic;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Utils.Network;
using TournamentUtils.Models;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Assets.Scripts.Utils.Network
{
	/// <summary>
	/// The game's side of Photon: the connection, whether a game (a room) is joined and of which
	/// kind, the personal servers the lobby lists, joining, making and leaving a game. A room's
	/// settings are its properties listed in the lobby (see ServerInformation); the master of a
	/// joined room takes them as the game's options and loads its map. While in a game it hands
	/// Photon's callbacks about the other players on to PlayerFactory.
	/// </summary>
	public static class PhotonNetworkManager
	{
		private const string StartTimeKey = "sgt";

		private static Action onGameLeft;
		private static Action onLobbyJoined;
		private static CallbackListener listener;

		/// <summary>
		/// Whether a game of the Photon server is joined (free flight's offline room is none).
		/// </summary>
		public static bool IsJoinedGame
		{
			get { return PhotonNetwork.room != null && !PhotonNetwork.offlineMode; }
		}

		/// <summary>
		/// The kind of the game joined last.
		/// </summary>
		public static ServerType ConnectedToServerType { get; private set; }

		/// <summary>
		/// Whether the game joined is a room a player made.
		/// </summary>
		public static bool IsUserCustomServer
		{
			get { return IsJoinedGame && ConnectedToServerType == ServerType.Personal; }
		}

		/// <summary>
		/// The personal servers the lobby lists now (none while not in the lobby).
		/// </summary>
		public static List<ServerInformation> UserServers
		{
			get
			{
				List<ServerInformation> servers = new List<ServerInformation>();
				foreach (RoomInfo room in PhotonNetwork.GetRoomList())
				{
					ServerInformation server = new ServerInformation(room);
					if (server.ServerType == ServerType.Personal)
					{
						servers.Add(server);
					}
				}
				return servers;
			}
		}

		/// <summary>
		/// Connects to Photon (into the lobby) unless connected already.
		/// </summary>
		public static void Connect()
		{
			ListenToCallbacks();
			if (!PhotonNetwork.connected)
			{
				PhotonNetwork.ConnectUsingSettings(Options.Version);
			}
		}

		/// <summary>
		/// Leaves the game joined, if any, then joins the given server's room, or without one a
		/// random open room of the kind; when none is open, a general room is made.
		/// </summary>
		public static void JoinGame(ServerType serverType, ServerInformation server)
		{
			InLobby(delegate
			{
				ConnectedToServerType = serverType;
				if (server != null)
				{
					PhotonNetwork.JoinRoom(server.RoomName);
				}
				else
				{
					PhotonNetwork.JoinRandomRoom(new Hashtable { { ServerInformation.ServerTypeKey, (int)serverType } }, 0);
				}
			});
		}

		/// <summary>
		/// Leaves the game joined, if any, then makes a room of the kind with these settings and
		/// joins it; maxConnections is the number of players less one.
		/// </summary>
		public static void CreateGame(ServerType serverType, string name, Level map, int gameTime, int gameCost, int maxConnections)
		{
			Hashtable properties = new Hashtable
			{
				{ ServerInformation.ServerTypeKey, (int)serverType },
				{ ServerInformation.NameKey, name },
				{ ServerInformation.MapKey, (int)map },
				{ ServerInformation.GameTimeKey, gameTime },
				{ ServerInformation.GameCostKey, gameCost }
			};
			InLobby(delegate
			{
				ConnectedToServerType = serverType;
				PhotonNetwork.CreateRoom(null, true, true, maxConnections + 1, properties, ServerInformation.ListedKeys);
			});
		}

		/// <summary>
		/// Leaves the game joined, if any, then plays the tournament game: joins its room, which no
		/// lobby lists; the first player to come makes it, with the game's length as round time.
		/// </summary>
		public static void JoinTournamentGame(TournamentGame game)
		{
			InLobby(delegate
			{
				NetworkManager.CurrentTournamentGame = game;
				ConnectedToServerType = ServerType.General;
				PhotonNetwork.JoinRoom(game.RoomName);
			});
		}

		/// <summary>
		/// The tournament game's own server: leaves the game joined, if any, then makes the game's
		/// room, with a place for its players and this server, and joins it as its master.
		/// </summary>
		public static void CreateTournamentGame(TournamentGame game)
		{
			InLobby(delegate
			{
				ConnectedToServerType = ServerType.General;
				CreateTournamentRoom(game, game.Players.Count + 1);
			});
		}

		/// <summary>
		/// A tournament game's room, which no lobby lists: the current map, the game's length as
		/// round time.
		/// </summary>
		private static void CreateTournamentRoom(TournamentGame game, int maxPlayers)
		{
			PhotonNetwork.CreateRoom(game.RoomName, false, true, maxPlayers, new Hashtable { { ServerInformation.MapKey, (int)Options.SelectedLevel }, { ServerInformation.GameTimeKey, game.Duration * 60 } }, null);
		}

		/// <summary>
		/// Leaves the game; onLeft runs once it is left, at once when no game is joined.
		/// </summary>
		public static void LeaveGame(Action onLeft)
		{
			if (PhotonNetwork.room == null)
			{
				if (onLeft != null)
				{
					onLeft();
				}
				return;
			}

			ListenToCallbacks();
			onGameLeft = onLeft;
			PhotonNetwork.LeaveRoom();
		}

		/// <summary>
		/// Free flight is a game of this machine alone, in a room of Photon's offline mode (the
		/// server left first): this machine is its master client, which starts and ends the round
		/// and makes the bot. Other trainings run with the offline mode off.
		/// </summary>
		public static void SetOffline(bool offline)
		{
			if (offline && PhotonNetwork.connected && !PhotonNetwork.offlineMode)
			{
				PhotonNetwork.Disconnect();
			}
			PhotonNetwork.offlineMode = offline;
			if (offline && PhotonNetwork.room == null)
			{
				PhotonNetwork.CreateRoom(null);
			}
		}

		/// <summary>
		/// Photon sends its callbacks to the live scripts; this hidden one, kept across levels,
		/// receives those the game needs.
		/// </summary>
		private static void ListenToCallbacks()
		{
			if (listener == null)
			{
				GameObject listenerObject = new GameObject("PhotonNetworkManager");
				UnityEngine.Object.DontDestroyOnLoad(listenerObject);
				listener = listenerObject.AddComponent<CallbackListener>();
			}
		}

		/// <summary>
		/// Runs action once this machine is in the lobby: after leaving its game, or after
		/// connecting.
		/// </summary>
		private static void InLobby(Action action)
		{
			if (PhotonNetwork.connected)
			{
				LeaveGame(action);
				return;
			}
			onLobbyJoined = action;
			Connect();
		}

		private class CallbackListener : MonoBehaviour
		{
			private void OnJoinedLobby()
			{
				Action action = onLobbyJoined;
				onLobbyJoined = null;
				if (action != null)
				{
					action();
				}
			}

			/// <summary>
			/// The room's settings become the game's options; the master loads the map, another
			/// player takes the round's start time and waits for the master's game info.
			/// </summary>
			private void OnJoinedRoom()
			{
				if (PhotonNetwork.offlineMode)
				{
					return; // the offline room of a training is not an online game
				}
				Hashtable properties = PhotonNetwork.room.customProperties;
				Options.GameCost = Parser.To(properties[ServerInformation.GameCostKey], 0);
				if (!PhotonNetwork.isMasterClient)
				{
					Options.StartTime = Parser.To(properties[StartTimeKey], 0d);
					return;
				}
				Options.SelectedLevel = Parser.To(properties[ServerInformation.MapKey], Options.SelectedLevel);
				Options.GameTime = Parser.To(properties[ServerInformation.GameTimeKey], Options.GameTime);
				PlayerFactory.LoadGame();
			}

			/// <summary>
			/// No open room of the kind: a free one is made with a general round's map and time.
			/// </summary>
			private void OnPhotonRandomJoinFailed()
			{
				CreateGame(ConnectedToServerType, string.Empty, Options.DefaultLevel, Options.DefaultGameTime, 0, Options.MaxPlayersWithoutServer);
			}

			/// <summary>
			/// No open room of the name: a tournament game's room is made, with the current map;
			/// any other server is gone.
			/// </summary>
			private void OnPhotonJoinRoomFailed()
			{
				TournamentGame game = NetworkManager.CurrentTournamentGame;
				if (game != null)
				{
					CreateTournamentRoom(game, game.Players.Count);
					return;
				}
				AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.ServerIsInactive));
			}

			private void OnLeftRoom()
			{
				NetworkManager.CurrentTournamentGame = null;
				Action onLeft = onGameLeft;
				onGameLeft = null;
				if (onLeft != null)
				{
					onLeft();
				}
			}

			private void OnPhotonPlayerConnected(PhotonPlayer player)
			{
				PlayerFactory.OnPhotonPlayerConnected(player);
			}

			private void OnPhotonPlayerDisconnected(PhotonPlayer player)
			{
				PlayerFactory.OnPhotonPlayerDisconnected(player);
			}

			private void OnMasterClientSwitched(PhotonPlayer newMasterClient)
			{
				PlayerFactory.OnMasterClientSwitched(newMasterClient);
			}
		}
	}
}
