using UnityEngine;

/// <summary>
/// The blast of a nuclear missile (on its explosion prefab): whose missile it was, and how long the
/// blast lasts (Max, seconds; set on the prefab).
/// </summary>
public class AtomicBombEffect : UnityBehaviour
{
	public float Duration = 8f;

	public int OwnerId { get; set; }

	public float Max
	{
		get { return Duration; }
	}
}
