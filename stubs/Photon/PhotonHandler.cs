// Stand-in for Photon Unity Networking (PUN 1.x classic, not available here): the hidden object that runs PUN's updates.
using UnityEngine;

/// <summary>
/// Kept across levels on a hidden GameObject; each frame it delivers the Photon callbacks queued since
/// its last update, as PUN does from its own update.
/// </summary>
internal class PhotonHandler : MonoBehaviour
{
	private void Update()
	{
		PhotonNetwork.DispatchCallbacks();
	}
}
