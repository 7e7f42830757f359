// Stand-in for Photon Unity Networking (PUN 1.x classic, not available here): its enums and the RPC message info.

/// <summary>
/// Who receives an RPC. The loopback has no other player, so the targets that include this machine run
/// the method here and the others reach no one.
/// </summary>
public enum PhotonTargets
{
	All,
	Others,
	MasterClient,
	AllBuffered,
	OthersBuffered
}

public enum ConnectionState
{
	Disconnected,
	Connecting,
	Connected,
	Disconnecting,
	InitializingApplication
}

public enum ViewSynchronization
{
	Off,
	ReliableDeltaCompressed,
	Unreliable,
	UnreliableOnChange
}

/// <summary>
/// The Photon Cloud regions (PUN's server settings).
/// </summary>
public enum CloudServerRegion
{
	EU,
	US,
	Asia,
	Japan
}

/// <summary>
/// Who sent an RPC or instantiation, when (Photon time, in seconds) and through which view.
/// </summary>
public class PhotonMessageInfo
{
	private double timeStamp;

	public PhotonPlayer sender;

	public PhotonView photonView;

	internal PhotonMessageInfo(PhotonPlayer player, double timestamp, PhotonView view)
	{
		sender = player;
		timeStamp = timestamp;
		photonView = view;
	}

	public double timestamp
	{
		get { return timeStamp; }
	}
}
