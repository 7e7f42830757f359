// Stand-in for Photon Unity Networking (PUN 1.x classic, not available here): a player, here only the local one.

/// <summary>
/// The local player. Its ID is the actor number in the current room (-1 outside a room).
/// </summary>
public class PhotonPlayer
{
	private int actorId;

	public PhotonPlayer(int actorID)
	{
		actorId = actorID;
	}

	public int ID
	{
		get { return actorId; }
	}

	public bool isLocal
	{
		get { return true; }
	}

	internal void SetId(int id)
	{
		actorId = id;
	}
}
