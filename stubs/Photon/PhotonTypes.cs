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
	AllBuffered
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

