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
/// next frame, from a hidden object kept across levels, unless isMessageQueueRunning is false.
/// </summary>
public static class PhotonNetwork
{
	private const int MaxViewIds = 1000;
	private const int LoopbackPing = 1;
	private const string LoopbackAddress = "127.0.0.1:5055";

	private static ClientState state;
	private static bool offline;
	private static bool messageQueueRunning;
	private static bool joinLobbyOnConnect;
	private static bool syncScene;
	private static int rate;
	private static int rateOnSerialize;
	private static int lastViewSubId;
	private static string address;
	private static Room currentRoom;
	private static PhotonPlayer localPlayer;
	private static PhotonHandler handler;
	private static List<Room> rooms = new List<Room>();
	private static Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView>();
	private static List<PendingCallback> pendingCallbacks = new List<PendingCallback>();

	static PhotonNetwork()
	{
		ResetStandIn();
	}

	/// <summary>
	/// Stand-in call for tests: forgets the rooms, the views and the queued callbacks, and starts again
	/// disconnected with PUN's default settings.
	/// </summary>
	public static void ResetStandIn()
	{
		if (handler != null)
		{
			UnityEngine.Object.Destroy(handler.gameObject);
		}
		handler = null;
		state = ClientState.PeerCreated;
		offline = false;
		messageQueueRunning = true;
		joinLobbyOnConnect = true;
		syncScene = false;
		rate = 20;
		rateOnSerialize = 10;
		lastViewSubId = 0;
		address = null;
		currentRoom = null;
		localPlayer = new PhotonPlayer(true, -1, "");
		rooms.Clear();
		views.Clear();
		pendingCallbacks.Clear();
	}

	#region Connection

	public static bool connected
	{
		get { return offline || (state != ClientState.PeerCreated && state != ClientState.Disconnected); }
	}

	public static ConnectionState connectionState
	{
		get { return connected ? ConnectionState.Connected : ConnectionState.Disconnected; }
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

	public static bool insideLobby
	{
		get { return !offline && state == ClientState.JoinedLobby; }
	}

	/// <summary>
	/// Whether connecting (and leaving a room) goes on into the lobby. Default true.
	/// </summary>
	public static bool autoJoinLobby
	{
		get { return joinLobbyOnConnect; }
		set { joinLobbyOnConnect = value; }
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

	public static string ServerAddress
	{
		get { return connected && !offline ? address : "<not connected>"; }
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		return Connect(LoopbackAddress);
	}

	public static bool ConnectToBestCloudServer(string gameVersion)
	{
		return Connect(LoopbackAddress);
	}

	public static bool ConnectToMaster(string masterServerAddress, int port, string appID, string gameVersion)
	{
		return Connect(masterServerAddress + ":" + port);
	}

	/// <summary>
	/// Joins the lobby when connected with autoJoinLobby off.
	/// </summary>
	public static bool JoinLobby()
	{
		if (offline || state != ClientState.ConnectedToMaster)
		{
			Debug.LogWarning("JoinLobby() failed. Can only join the lobby when connected to the master server. State: " + connectionStateDetailed);
			return false;
		}
		EnterLobby();
		return true;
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
		address = null;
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

	public static bool isMessageQueueRunning
	{
		get { return messageQueueRunning; }
		set { messageQueueRunning = value; }
	}

	public static int sendRate
	{
		get { return rate; }
		set { rate = value; }
	}

	public static int sendRateOnSerialize
	{
		get { return rateOnSerialize; }
		set { rateOnSerialize = value; }
	}

	/// <summary>
	/// Kept only: no other client would follow the master's level.
	/// </summary>
	public static bool automaticallySyncScene
	{
		get { return syncScene; }
		set { syncScene = value; }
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

	public static string playerName
	{
		get { return localPlayer.name; }
		set { localPlayer.name = value; }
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

	public static PhotonPlayer[] playerList
	{
		get { return currentRoom != null ? new PhotonPlayer[] { localPlayer } : new PhotonPlayer[0]; }
	}

	public static PhotonPlayer[] otherPlayers
	{
		get { return new PhotonPlayer[0]; }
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

	public static bool CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers)
	{
		return CreateRoom(roomName, isVisible, isOpen, maxPlayers, null, null);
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

	public static bool JoinRandomRoom()
	{
		return JoinRandomRoom(null, 0);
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
	/// Leaves the room (OnLeftRoom), removing the objects instantiated in it; the room stays listed as it
	/// was. Back on the master server the lobby is joined again when autoJoinLobby is on.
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

	/// <summary>
	/// Only this machine is in the room, so it stays the master client: true for the local player.
	/// </summary>
	public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
	{
		if (!isMasterClient || currentRoom == null)
		{
			Debug.LogError("SetMasterClient() can only be called by the master client in a room.");
			return false;
		}
		return masterClientPlayer != null && masterClientPlayer.isLocal;
	}

	/// <summary>
	/// The master closes a player's connection; closing its own disconnects this machine.
	/// </summary>
	public static bool CloseConnection(PhotonPlayer kickPlayer)
	{
		if (!isMasterClient || currentRoom == null)
		{
			Debug.LogError("CloseConnection: Only the masterclient can kick another player.");
			return false;
		}
		if (kickPlayer == null || !kickPlayer.isLocal)
		{
			Debug.LogError("CloseConnection: No such player connected!");
			return false;
		}
		Disconnect();
		return true;
	}

	#endregion

	#region Views, instantiation and RPCs

	/// <summary>
	/// A free view id of the local player (actor number * 1000 + n; actor 0 outside a room).
	/// </summary>
	public static int AllocateViewID()
	{
		int owner = localPlayer.ID > 0 ? localPlayer.ID : 0;
		for (int i = 1; i < MaxViewIds; i++)
		{
			lastViewSubId = lastViewSubId % (MaxViewIds - 1) + 1;
			int id = owner * MaxViewIds + lastViewSubId;
			if (!views.ContainsKey(id))
			{
				return id;
			}
		}
		throw new Exception("AllocateViewID() failed. User " + owner + " is out of view ids.");
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		return Instantiate(prefabName, position, rotation, group, null);
	}

	/// <summary>
	/// Instantiates the prefab from Resources, owned by the local player: each PhotonView on it (one is
	/// added when the prefab has none) gets a new view id, the group and the data; then
	/// OnPhotonInstantiate(PhotonMessageInfo) is sent to the new object.
	/// </summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		if (currentRoom == null)
		{
			Debug.LogError("PhotonNetwork.Instantiate() can only instantiate objects when in a room. Prefab: " + prefabName);
			return null;
		}
		GameObject prefab = Resources.Load(prefabName, typeof(GameObject)) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("PhotonNetwork.Instantiate() can not find prefab with name: " + prefabName + " (in a Resources folder)");
			return null;
		}
		GameObject created = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		PhotonView[] createdViews = created.GetComponentsInChildren<PhotonView>();
		if (createdViews.Length == 0)
		{
			createdViews = new PhotonView[] { created.AddComponent<PhotonView>() };
		}
		foreach (PhotonView view in createdViews)
		{
			view.ownerId = localPlayer.ID;
			view.group = group;
			view.instantiationData = data;
			view.Instantiated = true;
			view.viewID = AllocateViewID();
		}
		PhotonMessageInfo info = new PhotonMessageInfo(localPlayer, time, createdViews[0]);
		created.SendMessage("OnPhotonInstantiate", info, SendMessageOptions.DontRequireReceiver);
		return created;
	}

	public static void Destroy(PhotonView targetView)
	{
		if (targetView == null)
		{
			Debug.LogError("Destroy(targetPhotonView) failed, because targetPhotonView is null.");
			return;
		}
		Destroy(targetView.gameObject);
	}

	/// <summary>
	/// Removes a networked object: its views leave the register and the object is destroyed.
	/// </summary>
	public static void Destroy(GameObject targetGo)
	{
		if (targetGo == null)
		{
			Debug.LogError("Destroy(targetGo) failed, because targetGo is null.");
			return;
		}
		PhotonView[] goViews = targetGo.GetComponentsInChildren<PhotonView>();
		if (goViews.Length == 0)
		{
			Debug.LogError("Failed to 'network-remove' GameObject because has no PhotonView components: " + targetGo);
			return;
		}
		foreach (PhotonView view in goViews)
		{
			UnregisterView(view);
		}
		UnityEngine.Object.Destroy(targetGo);
	}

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
		DestroyInstantiated(targetPlayer.ID);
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

	internal static PhotonPlayer FindPlayer(int id)
	{
		if (currentRoom != null && id == localPlayer.ID)
		{
			return localPlayer;
		}
		return null;
	}

	internal static PhotonView FindView(int viewId)
	{
		PhotonView view;
		if (views.TryGetValue(viewId, out view) && view != null)
		{
			return view;
		}
		return null;
	}

	internal static void RegisterView(PhotonView view)
	{
		if (view.viewID == 0)
		{
			return;
		}
		PhotonView known;
		if (views.TryGetValue(view.viewID, out known) && known != view && known != null)
		{
			Debug.LogError("PhotonView ID duplicate found: " + view.viewID + ". New: " + view + " old: " + known);
		}
		views[view.viewID] = view;
	}

	internal static void UnregisterView(PhotonView view)
	{
		PhotonView known;
		if (views.TryGetValue(view.viewID, out known) && (object)known == (object)view)
		{
			views.Remove(view.viewID);
		}
	}

	/// <summary>
	/// Runs the [RPC] method of that name on every MonoBehaviour of the view's GameObject whose
	/// parameters take the arguments (private methods included); a trailing PhotonMessageInfo
	/// parameter receives who sent it, when and through which view.
	/// </summary>
	internal static void ExecuteRpc(PhotonView view, string methodName, object[] parameters)
	{
		if (parameters == null)
		{
			parameters = new object[0];
		}
		PhotonMessageInfo info = new PhotonMessageInfo(localPlayer, time, view);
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
				object[] arguments = parameters;
				if (method.GetParameters().Length == parameters.Length + 1)
				{
					arguments = new object[parameters.Length + 1];
					parameters.CopyTo(arguments, 0);
					arguments[parameters.Length] = info;
				}
				Invoke(method, behaviour, arguments);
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
		int count = declared.Length;
		if (count == parameters.Length + 1 && declared[count - 1].ParameterType == typeof(PhotonMessageInfo))
		{
			count--;
		}
		else if (count != parameters.Length)
		{
			return false;
		}
		for (int i = 0; i < count; i++)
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
		for (int i = 0; i < due.Count; i++)
		{
			if (!messageQueueRunning)
			{
				pendingCallbacks.InsertRange(0, due.GetRange(i, due.Count - i));
				return;
			}
			EngineHost.BroadcastMessageToAll(due[i].MethodName, due[i].Argument);
		}
	}

	private static bool Connect(string serverAddress)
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
		address = serverAddress;
		QueueCallback("OnConnectedToPhoton", null);
		EnterMaster();
		return true;
	}

	private static void EnterMaster()
	{
		state = ClientState.ConnectedToMaster;
		if (joinLobbyOnConnect)
		{
			EnterLobby();
		}
		else
		{
			QueueCallback("OnConnectedToMaster", null);
		}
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
		DestroyInstantiated(null);
		currentRoom = null;
		localPlayer.SetId(-1);
	}

	private static void DestroyInstantiated(int? ownerId)
	{
		List<GameObject> doomed = new List<GameObject>();
		foreach (PhotonView view in new List<PhotonView>(views.Values))
		{
			if (view == null || !view.Instantiated || (ownerId.HasValue && view.ownerId != ownerId.Value))
			{
				continue;
			}
			UnregisterView(view);
			if (!doomed.Contains(view.gameObject))
			{
				doomed.Add(view.gameObject);
			}
		}
		foreach (GameObject go in doomed)
		{
			UnityEngine.Object.Destroy(go);
		}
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
