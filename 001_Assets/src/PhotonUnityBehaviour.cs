using UnityEngine;

/// <summary>
/// A game component whose object is also seen by the other players of the room: its PhotonView
/// (NetworkView) sends the component's [RPC] calls to them.
/// </summary>
public class PhotonUnityBehaviour : UnityBehaviour
{
	private PhotonView cachedNetworkView;

	/// <summary>
	/// The PhotonView on this object, or null when it has none.
	/// </summary>
	public PhotonView NetworkView
	{
		get
		{
			if (cachedNetworkView == null)
			{
				cachedNetworkView = GetComponent<PhotonView>();
			}
			return cachedNetworkView;
		}
	}
}
