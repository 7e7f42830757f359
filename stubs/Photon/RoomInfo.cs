// Stand-in for Photon Unity Networking (PUN 1.x classic, not available here): a room as the lobby lists it.
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// A room as listed in the lobby: its custom properties are those named to be listed in the lobby.
/// </summary>
public class RoomInfo
{
	protected string nameField;
	protected int playerCountField;
	protected int maxPlayersField;
	protected bool openField;
	protected bool visibleField;
	protected Hashtable propertiesField;

	internal RoomInfo(string roomName, int playerCount, int maxPlayers, bool isOpen, bool isVisible, Hashtable properties)
	{
		nameField = roomName;
		playerCountField = playerCount;
		maxPlayersField = maxPlayers;
		openField = isOpen;
		visibleField = isVisible;
		propertiesField = properties;
	}

	public string name
	{
		get { return nameField; }
	}

	public int playerCount
	{
		get { return playerCountField; }
	}

	/// <summary>
	/// The most players the room takes; 0 means no limit.
	/// </summary>
	public int maxPlayers
	{
		get { return maxPlayersField; }
	}

	public bool open
	{
		get { return openField; }
	}

	public bool visible
	{
		get { return visibleField; }
	}

	public Hashtable customProperties
	{
		get { return propertiesField; }
	}
}
