using UnityEngine;

/// <summary>
/// Where and on which side the local player starts in the current game: given by the master of the
/// room, or worked out on first use (PlayerFactory.PlayerTeam, PlayerFactory.RespawnPoint). A
/// RespawnPoint of Vector3.zero means none chosen yet.
/// </summary>
public class UserStartDetails
{
	public UserStartDetails()
	{
		Team = Team.Undefined;
		RespawnPoint = Vector3.zero;
	}

	public Team Team { get; set; }

	public Vector3 RespawnPoint { get; set; }
}
