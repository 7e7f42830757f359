using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The decoys (IRCM flares) in the air. A helicopter fires them (LaunchIRCM); while they burn, the
/// homing missiles aimed at that helicopter chase the decoys instead. The decoys drop slowly and
/// burn out after a few seconds. The component lives on the level's GameContent object, which
/// ticks them.
/// </summary>
public class IRCMManager : UnityBehaviour
{
	/// <summary>
	/// Seconds a decoy burns.
	/// </summary>
	private const float BurnSeconds = 4f;

	/// <summary>
	/// How fast a decoy drops (units per second).
	/// </summary>
	private const float FallSpeed = 15f;

	private static readonly List<Decoy> Decoys = new List<Decoy>();

	/// <summary>
	/// Fires decoys from the helicopter; they start at its position.
	/// </summary>
	public static void LaunchIRCM(Helicopter helicopter)
	{
		Decoys.Add(new Decoy { OwnerId = helicopter.UserOrderNamber, Position = helicopter.Transform.position, TimeLeft = BurnSeconds });
	}

	/// <summary>
	/// Where the newest burning decoy of the helicopter is, if it has one.
	/// </summary>
	public static bool TryGetDecoyPosition(int ownerId, out Vector3 position)
	{
		for (int i = Decoys.Count - 1; i >= 0; i--)
		{
			if (Decoys[i].OwnerId == ownerId)
			{
				position = Decoys[i].Position;
				return true;
			}
		}
		position = Vector3.zero;
		return false;
	}

	protected override void Awake()
	{
		// Decoys of an earlier level are gone with it.
		Decoys.Clear();
	}

	protected override void Update()
	{
		float deltaTime = Time.unscaledDeltaTime;
		for (int i = Decoys.Count - 1; i >= 0; i--)
		{
			var decoy = Decoys[i];
			decoy.TimeLeft -= deltaTime;
			decoy.Position += Vector3.down * FallSpeed * deltaTime;
			if (decoy.TimeLeft <= 0f)
			{
				Decoys.RemoveAt(i);
			}
		}
	}

	private class Decoy
	{
		public int OwnerId;
		public Vector3 Position;
		public float TimeLeft;
	}
}
