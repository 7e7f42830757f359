using UnityEngine;

/// <summary>
/// Where helicopters (re)appear on the map, and the respawn of the player's helicopters: a local
/// helicopter (the player's, or a bot on this machine) that has lost its hit points is queued to
/// fall and respawn (Helicopter.QueueRespawn). One per map level: the level's start may make it;
/// otherwise it is made on first use.
/// </summary>
public class RespawnManager : UnityBehaviour
{
	/// <summary>
	/// Respawn points keep this share of the map's width and depth away from its edges.
	/// </summary>
	private const float EdgeMargin = 0.2f;

	private static RespawnManager instance;

	public static RespawnManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("RespawnManager").AddComponent<RespawnManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// The mission's own respawn point when it has one; otherwise a random point over the map,
	/// away from its edges, half way up to its ceiling (Vector3.zero when no map is loaded).
	/// </summary>
	public Vector3 GetRespawnPoint(int userId)
	{
		if (MissionManager.Instance != null && MissionManager.Instance.UseCastomRespawnPoint)
		{
			return MissionManager.Instance.GetRespawnPoint();
		}
		if (GameContent.Instance == null)
		{
			return Vector3.zero;
		}

		Vector3 min = GameContent.Instance.MapLimitMin;
		Vector3 max = GameContent.Instance.MapLimitMax;
		float x = Mathf.Lerp(min.x, max.x, Random.Range(EdgeMargin, 1f - EdgeMargin));
		float z = Mathf.Lerp(min.z, max.z, Random.Range(EdgeMargin, 1f - EdgeMargin));
		return new Vector3(x, Mathf.Lerp(min.y, max.y, 0.5f), z);
	}

	protected override void Awake()
	{
		instance = this;
	}

	protected override void Update()
	{
		foreach (var helicopter in PlayerFactory.HelicoptersInScene)
		{
			if (helicopter != null && helicopter.IsLocal && !helicopter.IsNeedToRespawn && helicopter.HelicopterInfo != null
				&& helicopter.HelicopterInfo.HitPoints <= 0.1f)
			{
				helicopter.QueueRespawn();
			}
		}
	}

	protected void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
