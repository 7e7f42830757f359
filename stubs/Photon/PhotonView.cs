// Stand-in for Photon Unity Networking (PUN 1.x classic, not available here): the network identity of a GameObject.
using UnityEngine;

/// <summary>
/// RPCs run here, at once, for the targets that include this machine (see PhotonNetwork).
/// </summary>
public class PhotonView : MonoBehaviour
{
	public int viewID;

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
}
