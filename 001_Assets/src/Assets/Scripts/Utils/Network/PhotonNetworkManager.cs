using System;
using System.Collections.Generic;
using Irrelevant.Assets.Scripts.Utils.Network;
using UnityEngine;

namespace Assets.Scripts.Utils.Network
{
	/// <summary>
	/// The game's side of Photon: whether a game (a room) is joined and of which kind, the personal
	/// servers the lobby lists, and leaving a game. While in a game it hands Photon's callbacks
	/// about the other players on to PlayerFactory.
	/// </summary>
	public static class PhotonNetworkManager
	{
		private static Action onGameLeft;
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

		private class CallbackListener : MonoBehaviour
		{
			private void OnLeftRoom()
			{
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
