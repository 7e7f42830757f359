// Stand-in for Photon Unity Networking (PUN 1.x classic, not available here): an offline loopback on this machine.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Assets.ExitGames.Client.Photon.LoadBalancing;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The Photon network API as the game calls it. No server is reached: connecting, creating and joining
/// rooms succeed at once on this machine, which is the master client of the room it is in. The rooms
/// made in this run stay listed in the lobby after they are left. PUN's callbacks (OnJoinedLobby,
/// OnCreatedRoom, OnJoinedRoom, OnLeftRoom, ...) are sent as messages to all live MonoBehaviours at the
/// next frame, from a hidden object kept across levels.
/// </summary>
public static class PhotonNetwork
{
	private const int LoopbackPing = 1;

	private static ClientState state = ClientState.PeerCreated;
	private static bool offline;
	private static Room currentRoom;
	private static PhotonPlayer localPlayer = new PhotonPlayer(-1);
	private static PhotonHandler handler;
	private static List<Room> rooms = new List<Room>();
	private static List<PendingCallback> pendingCallbacks = new List<PendingCallback>();

	#region Connection

	public static bool connected
	{
		get { return offline || (state != ClientState.PeerCreated && state != ClientState.Disconnected); }
	}

	public static ClientState connectionStateDetailed
	{
		get
		{
			if (offline)
			{
				return currentRoom != null ? ClientState.Joined : ClientState.ConnectedToMaster;
			}
			return state;
		}
	}

	private static bool insideLobby
	{
		get { return !offline && state == ClientState.JoinedLobby; }
	}

	/// <summary>
	/// Offline mode: connected at once with no server, rooms are made here and are not listed.
	/// </summary>
	public static bool offlineMode
	{
		get
		{
			return offline;
		}
		set
		{
			if (value == offline)
			{
				return;
			}
			if (value && connected)
			{
				Debug.LogError("Can't start OFFLINE mode while connected!");
				return;
			}
			if (currentRoom != null)
			{
				CleanUpRoom();
			}
			offline = value;
			if (offline)
			{
				QueueCallback("OnConnectedToMaster", null);
			}
		}
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		return Connect();
	}

	/// <summary>
	/// Leaves the room, if in one, and disconnects; OnDisconnectedFromPhoton follows.
	/// </summary>
	public static void Disconnect()
	{
		if (!connected)
		{
			Debug.LogWarning("Can't execute Disconnect() while not connected. Nothing changed. State: " + state);
			return;
		}
		if (currentRoom != null)
		{
			CleanUpRoom();
		}
		offline = false;
		state = ClientState.Disconnected;
		QueueCallback("OnDisconnectedFromPhoton", null);
	}

	/// <summary>
	/// The round trip to the server: 1 ms over the loopback, 0 when not connected to a server.
	/// </summary>
	public static int GetPing()
	{
		return connected && !offline ? LoopbackPing : 0;
	}

	/// <summary>
	/// Photon's synchronized clock in seconds: here the engine's real time since start.
	/// </summary>
	public static double time
	{
		get { return (double)Time.realtimeSinceStartup; }
	}

	/// <summary>
	/// Players on the server: this machine, when connected to it.
	/// </summary>
	public static int countOfPlayers
	{
		get { return connected && !offline ? 1 : 0; }
	}

	public static int countOfRooms
	{
		get { return connected && !offline ? rooms.Count : 0; }
	}

	#endregion

	#region Rooms

	public static Room room
	{
		get { return currentRoom; }
	}

	public static PhotonPlayer player
	{
		get { return localPlayer; }
	}

	public static PhotonPlayer masterClient
	{
		get { return offline || currentRoom != null ? localPlayer : null; }
	}

	public static bool isMasterClient
	{
		get { return masterClient == localPlayer; }
	}

	public static bool isNonMasterClientInRoom
	{
		get { return !isMasterClient && currentRoom != null; }
	}

	/// <summary>
	/// The visible rooms as the lobby lists them (empty outside the lobby).
	/// </summary>
	public static RoomInfo[] GetRoomList()
	{
		List<RoomInfo> list = new List<RoomInfo>();
		if (insideLobby)
		{
			foreach (Room listed in rooms)
			{
				if (listed.visible)
				{
					list.Add(listed.ToListed());
				}
			}
		}
		return list.ToArray();
	}

	public static bool CreateRoom(string roomName)
	{
		return CreateRoom(roomName, true, true, 0, null, null);
	}

	/// <summary>
	/// Makes the room and enters it as its master client: OnCreatedRoom, then OnJoinedRoom. A listed room
	/// of the same name was left by its players, so the new one takes its place. maxPlayers 0 means no
	/// limit; propsToListInLobby names the custom properties the lobby shows.
	/// </summary>
	public static bool CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers, Hashtable customRoomProperties, string[] propsToListInLobby)
	{
		if (!CanEnterRoom("CreateRoom"))
		{
			return false;
		}
		if (string.IsNullOrEmpty(roomName))
		{
			roomName = Guid.NewGuid().ToString();
		}
		Room created = new Room(roomName, isVisible, isOpen, maxPlayers, customRoomProperties, propsToListInLobby);
		if (!offline)
		{
			int index = rooms.IndexOf(FindRoom(roomName));
			if (index >= 0)
			{
				rooms[index] = created;
			}
			else
			{
				rooms.Add(created);
			}
		}
		EnterRoom(created);
		QueueCallback("OnCreatedRoom", null);
		QueueCallback("OnJoinedRoom", null);
		return true;
	}

	/// <summary>
	/// Enters a listed room (OnJoinedRoom), or answers OnPhotonJoinRoomFailed when there is no open room
	/// of that name.
	/// </summary>
	public static bool JoinRoom(string roomName)
	{
		if (!CanEnterRoom("JoinRoom"))
		{
			return false;
		}
		if (offline)
		{
			EnterRoom(new Room(roomName, true, true, 0, null, null));
			QueueCallback("OnJoinedRoom", null);
			return true;
		}
		Room found = FindRoom(roomName);
		if (found == null || !found.open)
		{
			QueueCallback("OnPhotonJoinRoomFailed", null);
			return true;
		}
		EnterRoom(found);
		QueueCallback("OnJoinedRoom", null);
		return true;
	}

	/// <summary>
	/// Enters the oldest open, visible room whose lobby-listed properties hold the expected values and,
	/// unless expectedMaxPlayers is 0, whose maxPlayers is that; OnPhotonRandomJoinFailed when none is.
	/// </summary>
	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, int expectedMaxPlayers)
	{
		if (!CanEnterRoom("JoinRandomRoom"))
		{
			return false;
		}
		if (offline)
		{
			EnterRoom(new Room("offline room", true, true, 0, null, null));
			QueueCallback("OnJoinedRoom", null);
			return true;
		}
		foreach (Room candidate in rooms)
		{
			if (candidate.open && candidate.visible
				&& (expectedMaxPlayers <= 0 || candidate.maxPlayers == expectedMaxPlayers)
				&& candidate.Matches(expectedCustomRoomProperties))
			{
				EnterRoom(candidate);
				QueueCallback("OnJoinedRoom", null);
				return true;
			}
		}
		QueueCallback("OnPhotonRandomJoinFailed", null);
		return true;
	}

	/// <summary>
	/// Leaves the room (OnLeftRoom); the room stays listed, empty. Back on the master server the lobby
	/// is joined again.
	/// </summary>
	public static bool LeaveRoom()
	{
		if (currentRoom == null)
		{
			Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one. State: " + connectionStateDetailed);
			return false;
		}
		CleanUpRoom();
		QueueCallback("OnLeftRoom", null);
		if (!offline)
		{
			EnterMaster();
		}
		return true;
	}

	#endregion

	#region Views, instantiation and RPCs

	/// <summary>
	/// Destroys the objects that the player instantiated.
	/// </summary>
	public static void DestroyPlayerObjects(PhotonPlayer targetPlayer)
	{
		if (targetPlayer == null)
		{
			Debug.LogError("DestroyPlayerObjects() failed, because the player is null.");
			return;
		}
		if (!isMasterClient && !targetPlayer.isLocal)
		{
			Debug.LogError("DestroyPlayerObjects() failed, cause players can only destroy their own GameObjects. A Master Client can destroy anyone's.");
			return;
		}
	}

	/// <summary>
	/// No RPC is buffered (no other player can join later to receive it), so there is nothing to remove.
	/// </summary>
	public static void RemoveRPCs(PhotonPlayer targetPlayer)
	{
		if (targetPlayer == null || (!isMasterClient && !targetPlayer.isLocal))
		{
			Debug.LogError("RemoveRPCs() failed: only the master client can remove another player's RPCs.");
		}
	}

	#endregion

	#region Internals

	internal static Hashtable MergeStringKeys(Hashtable target, Hashtable changes)
	{
		Hashtable changed = new Hashtable();
		foreach (KeyValuePair<object, object> entry in changes)
		{
			string key = entry.Key as string;
			if (key == null)
			{
				continue;
			}
			changed[key] = entry.Value;
			if (entry.Value == null)
			{
				target.Remove(key);
			}
			else
			{
				target[key] = entry.Value;
			}
		}
		return changed;
	}

	/// <summary>
	/// Runs the [RPC] method of that name on every MonoBehaviour of the view's GameObject whose
	/// parameters take the arguments (private methods included).
	/// </summary>
	internal static void ExecuteRpc(PhotonView view, string methodName, object[] parameters)
	{
		if (parameters == null)
		{
			parameters = new object[0];
		}
		bool nameFound = false;
		bool invoked = false;
		foreach (MonoBehaviour behaviour in view.GetComponents<MonoBehaviour>())
		{
			if (behaviour == null)
			{
				continue;
			}
			for (Type type = behaviour.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = FindRpcMethod(type, methodName, parameters, ref nameFound);
				if (method == null)
				{
					continue;
				}
				Invoke(method, behaviour, parameters);
				invoked = true;
				break;
			}
		}
		if (invoked)
		{
			return;
		}
		if (nameFound)
		{
			Debug.LogError("PhotonView with ID " + view.viewID + " has no method \"" + methodName + "\" that takes " + parameters.Length + " argument(s): " + DescribeTypes(parameters));
		}
		else
		{
			Debug.LogError("PhotonView with ID " + view.viewID + " has no method \"" + methodName + "\" marked with the [RPC] property! Args: " + DescribeTypes(parameters));
		}
	}

	private static MethodInfo FindRpcMethod(Type type, string methodName, object[] parameters, ref bool nameFound)
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		foreach (MethodInfo method in type.GetMethods(Flags))
		{
			if (method.Name != methodName || !method.IsDefined(typeof(RPC), true))
			{
				continue;
			}
			nameFound = true;
			if (TakesArguments(method.GetParameters(), parameters))
			{
				return method;
			}
		}
		return null;
	}

	private static bool TakesArguments(ParameterInfo[] declared, object[] parameters)
	{
		if (declared.Length != parameters.Length)
		{
			return false;
		}
		for (int i = 0; i < declared.Length; i++)
		{
			Type parameterType = declared[i].ParameterType;
			if (parameters[i] == null)
			{
				if (parameterType.IsValueType && Nullable.GetUnderlyingType(parameterType) == null)
				{
					return false;
				}
			}
			else if (!parameterType.IsInstanceOfType(parameters[i]))
			{
				return false;
			}
		}
		return true;
	}

	private static void Invoke(MethodInfo method, object target, object[] arguments)
	{
		try
		{
			method.Invoke(target, arguments);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}

	private static string DescribeTypes(object[] parameters)
	{
		string[] names = new string[parameters.Length];
		for (int i = 0; i < parameters.Length; i++)
		{
			names[i] = parameters[i] != null ? parameters[i].GetType().Name : "null";
		}
		return string.Join(", ", names);
	}

	/// <summary>
	/// Queues a PUN callback; it is sent to all live MonoBehaviours at the hidden handler's next update
	/// (arg null: the message takes no argument).
	/// </summary>
	internal static void QueueCallback(string methodName, object arg)
	{
		pendingCallbacks.Add(new PendingCallback(methodName, arg));
		if (handler == null)
		{
			GameObject handlerObject = new GameObject("PhotonMono");
			UnityEngine.Object.DontDestroyOnLoad(handlerObject);
			handler = handlerObject.AddComponent<PhotonHandler>();
		}
	}

	/// <summary>
	/// Sends the callbacks queued before this update; those the callbacks queue wait for the next one.
	/// </summary>
	internal static void DispatchCallbacks()
	{
		List<PendingCallback> due = new List<PendingCallback>(pendingCallbacks);
		pendingCallbacks.Clear();
		foreach (PendingCallback callback in due)
		{
			EngineHost.BroadcastMessageToAll(callback.MethodName, callback.Argument);
		}
	}

	private static bool Connect()
	{
		if (offline)
		{
			Debug.LogWarning("Connecting disabled the offline mode. No longer offline.");
			if (currentRoom != null)
			{
				CleanUpRoom();
			}
			offline = false;
		}
		if (state != ClientState.PeerCreated && state != ClientState.Disconnected)
		{
			Debug.LogWarning("Connecting failed. Can only connect while in state 'Disconnected'. Current state: " + state);
			return false;
		}
		QueueCallback("OnConnectedToPhoton", null);
		EnterMaster();
		return true;
	}

	private static void EnterMaster()
	{
		state = ClientState.ConnectedToMaster;
		EnterLobby();
	}

	private static void EnterLobby()
	{
		state = ClientState.JoinedLobby;
		QueueCallback("OnJoinedLobby", null);
		QueueCallback("OnReceivedRoomListUpdate", null);
	}

	private static bool CanEnterRoom(string operation)
	{
		if (currentRoom == null && (offline || state == ClientState.ConnectedToMaster || state == ClientState.JoinedLobby))
		{
			return true;
		}
		Debug.LogError(operation + " failed. Client is not on Master Server or not yet ready to call operations. State: " + connectionStateDetailed);
		return false;
	}

	private static void EnterRoom(Room entered)
	{
		localPlayer.SetId(entered.Enter());
		currentRoom = entered;
		if (!offline)
		{
			state = ClientState.Joined;
		}
	}

	/// <summary>
	/// Leaving a room removes the objects instantiated in it; the local player has no actor number.
	/// </summary>
	private static void CleanUpRoom()
	{
		currentRoom.Leave();
		currentRoom = null;
		localPlayer.SetId(-1);
	}

	private static Room FindRoom(string roomName)
	{
		foreach (Room listed in rooms)
		{
			if (listed.name == roomName)
			{
				return listed;
			}
		}
		return null;
	}

	private class PendingCallback
	{
		public readonly string MethodName;
		public readonly object Argument;

		public PendingCallback(string methodName, object argument)
		{
			MethodName = methodName;
			Argument = argument;
		}
	}

	#endregion
}
