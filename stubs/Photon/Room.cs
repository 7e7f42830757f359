// Stand-in for Photon Unity Networking (PUN 1.x classic, not available here): a room made in this run.
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// A room kept by the loopback server: all its custom properties, the names of those listed in the
/// lobby, and the last actor number given out.
/// </summary>
public class Room : RoomInfo
{
	private string[] listedInLobby;
	private int lastActorId;

	internal Room(string roomName, bool isVisible, bool isOpen, int maxPlayers, Hashtable properties, string[] propsToListInLobby)
		: base(roomName, 0, maxPlayers, isOpen, isVisible, new Hashtable())
	{
		if (properties != null)
		{
			PhotonNetwork.MergeStringKeys(propertiesField, properties);
		}
		listedInLobby = propsToListInLobby != null ? (string[])propsToListInLobby.Clone() : new string[0];
	}

	/// <summary>
	/// Merges the given properties (string keys only; a null value removes the key) and announces the
	/// change to the room with OnPhotonCustomRoomPropertiesChanged(Hashtable changedProperties).
	/// </summary>
	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		if (propertiesToSet == null)
		{
			return;
		}
		Hashtable changed = PhotonNetwork.MergeStringKeys(propertiesField, propertiesToSet);
		if (PhotonNetwork.room == this)
		{
			PhotonNetwork.QueueCallback("OnPhotonCustomRoomPropertiesChanged", changed);
		}
	}

	/// <summary>
	/// The local player enters: it is the only player in the room and gets the next actor number.
	/// </summary>
	internal int Enter()
	{
		lastActorId++;
		playerCountField = 1;
		return lastActorId;
	}

	/// <summary>
	/// The local player, its only player, leaves: the room is empty.
	/// </summary>
	internal void Leave()
	{
		playerCountField = 0;
	}

	/// <summary>
	/// The room as the lobby lists it now.
	/// </summary>
	internal RoomInfo ToListed()
	{
		Hashtable listed = new Hashtable();
		foreach (string key in listedInLobby)
		{
			object value;
			if (key != null && propertiesField.TryGetValue(key, out value))
			{
				listed[key] = value;
			}
		}
		return new RoomInfo(nameField, playerCountField, maxPlayersField, openField, visibleField, listed);
	}

	internal bool Matches(Hashtable expectedProperties)
	{
		if (expectedProperties == null)
		{
			return true;
		}
		foreach (KeyValuePair<object, object> entry in expectedProperties)
		{
			string key = entry.Key as string;
			if (key == null || System.Array.IndexOf(listedInLobby, key) < 0)
			{
				return false;
			}
			if (!object.Equals(propertiesField[key], entry.Value))
			{
				return false;
			}
		}
		return true;
	}
}
