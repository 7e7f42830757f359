// Stand-in for Photon Unity Networking (PUN 1.x classic, not available here): a player, here only the local one.
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// A player of the Photon session. Its ID is the actor number in the current room (-1 outside a room).
/// </summary>
public class PhotonPlayer
{
	private int actorId;
	private string nameField;
	private readonly bool local;
	private readonly Hashtable properties = new Hashtable();

	public PhotonPlayer(bool isLocal, int actorID, string name)
	{
		local = isLocal;
		actorId = actorID;
		nameField = name;
	}

	public int ID
	{
		get { return actorId; }
	}

	public string name
	{
		get
		{
			return nameField;
		}
		set
		{
			if (!local)
			{
				UnityEngine.Debug.LogError("Error: Cannot change the name of a remote player!");
				return;
			}
			nameField = value;
		}
	}

	public bool isLocal
	{
		get { return local; }
	}

	public bool isMasterClient
	{
		get { return PhotonNetwork.masterClient == this; }
	}

	public Hashtable customProperties
	{
		get { return properties; }
	}

	/// <summary>
	/// Merges the given properties (string keys only; a null value removes the key). In a room the change
	/// is announced with OnPhotonPlayerPropertiesChanged(object[] { player, changedProperties }).
	/// </summary>
	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		if (propertiesToSet == null)
		{
			return;
		}
		Hashtable changed = PhotonNetwork.MergeStringKeys(properties, propertiesToSet);
		if (PhotonNetwork.room != null)
		{
			PhotonNetwork.QueueCallback("OnPhotonPlayerPropertiesChanged", new object[] { this, changed });
		}
	}

	public override string ToString()
	{
		return string.Format("#{0:00} '{1}'{2}", actorId, nameField, isMasterClient ? " (master)" : "");
	}

	internal void SetId(int id)
	{
		actorId = id;
	}
}
