// Stand-in for Photon Unity Networking (PUN 1.x classic, not available here): the network identity of a GameObject.
using UnityEngine;

/// <summary>
/// A GameObject's network identity. Its viewID is registered while the object lives, so Find can look it up.
/// RPCs run here, at once, for the targets that include this machine (see PhotonNetwork).
/// </summary>
public class PhotonView : MonoBehaviour
{
	private int viewIdField;
	private bool awoken;

	/// <summary>
	/// The actor number of the owner; 0 for a scene object, owned by the master client.
	/// </summary>
	public int ownerId;

	public int group;

	public Component observed;

	public ViewSynchronization synchronization;

	public object[] instantiationData;

	/// <summary>
	/// True for the views that PhotonNetwork.Instantiate made (they are removed with their owner).
	/// </summary>
	internal bool Instantiated { get; set; }

	public int viewID
	{
		get
		{
			return viewIdField;
		}
		set
		{
			if (awoken)
			{
				PhotonNetwork.UnregisterView(this);
			}
			viewIdField = value;
			if (awoken)
			{
				PhotonNetwork.RegisterView(this);
			}
		}
	}

	public bool isMine
	{
		get { return ownerId == PhotonNetwork.player.ID || (ownerId == 0 && PhotonNetwork.isMasterClient); }
	}

	public PhotonPlayer owner
	{
		get { return PhotonNetwork.FindPlayer(ownerId); }
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		// Others and OthersBuffered reach no one: there is no other player.
		if (target == PhotonTargets.All || target == PhotonTargets.AllBuffered || target == PhotonTargets.MasterClient)
		{
			PhotonNetwork.ExecuteRpc(this, methodName, parameters);
		}
	}

	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (targetPlayer != null && targetPlayer.isLocal)
		{
			PhotonNetwork.ExecuteRpc(this, methodName, parameters);
		}
	}

	public static PhotonView Get(Component component)
	{
		return component.GetComponent<PhotonView>();
	}

	public static PhotonView Get(GameObject gameObj)
	{
		return gameObj.GetComponent<PhotonView>();
	}

	public static PhotonView Find(int viewID)
	{
		return PhotonNetwork.FindView(viewID);
	}

	public override string ToString()
	{
		return string.Format("View ({0}) {1}", viewIdField, gameObject != null ? gameObject.name : "GO==null");
	}

	private void Awake()
	{
		awoken = true;
		PhotonNetwork.RegisterView(this);
	}

	private void OnDestroy()
	{
		PhotonNetwork.UnregisterView(this);
	}
}
