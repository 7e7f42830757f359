using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The wall shown where a helicopter meets the edge of the map: one per side of the map, placed
/// where the helicopter pushes against it and facing outwards; it disappears shortly after the
/// helicopter leaves the edge.
/// </summary>
public class EffEndMap : UnityBehaviour
{
	private const string PrefabPath = "Prefabs/eff end map";

	/// <summary>
	/// Seconds a wall stays after it was last pushed against.
	/// </summary>
	private const float ShownSeconds = 0.5f;

	private static readonly Dictionary<Vector3, EffEndMap> Walls = new Dictionary<Vector3, EffEndMap>();

	private float timeLeft;

	/// <summary>
	/// Shows the wall of the side the direction points to, at the position.
	/// </summary>
	public static void CreateWall(Vector3 direction, Vector3 position)
	{
		EffEndMap wall;
		if (!Walls.TryGetValue(direction, out wall) || wall == null)
		{
			var wallObject = (GameObject)Instantiate(Resources.Load(PrefabPath, typeof(GameObject)));
			wall = wallObject.GetComponent<EffEndMap>();
			if (wall == null)
			{
				wall = wallObject.AddComponent<EffEndMap>();
			}
			Walls[direction] = wall;
		}
		wall.Show(direction, position);
	}

	protected override void Update()
	{
		timeLeft -= Time.unscaledDeltaTime;
		if (timeLeft <= 0f)
		{
			gameObject.SetActive(false);
		}
	}

	private void Show(Vector3 direction, Vector3 position)
	{
		gameObject.SetActive(true);
		Transform.position = position;
		Transform.rotation = Quaternion.LookRotation(direction);
		timeLeft = ShownSeconds;
	}
}
