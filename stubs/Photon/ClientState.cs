// Stand-in for the Photon LoadBalancing client (not available here): its client state, as PhotonNetwork reports it.
namespace Assets.ExitGames.Client.Photon.LoadBalancing
{
	/// <summary>
	/// Where the client is on its way through the Photon servers (PhotonNetwork.connectionStateDetailed).
	/// The loopback reaches each state at once, so only the settled states occur.
	/// </summary>
	public enum ClientState
	{
		PeerCreated,
		ConnectedToMaster,
		JoinedLobby,
		Joined,
		Disconnected
	}
}
