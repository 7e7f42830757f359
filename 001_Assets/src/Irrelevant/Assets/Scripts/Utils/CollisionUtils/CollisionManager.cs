using System;
using UnityEngine;

namespace Irrelevant.Assets.Scripts.Utils.CollisionUtils
{
	/// <summary>
	/// The damage a helicopter takes when it hits something: the faster it flies, the more
	/// (CollisionDamagePerSpeed hit points per unit of speed, at least MinCollisionDamage); falling
	/// into the water (a collider named "water") takes all its hit points.
	/// </summary>
	public static class CollisionManager
	{
		private const float CollisionDamagePerSpeed = 1f;
		private const int MinCollisionDamage = 10;

		public static void CheckCollisions(Helicopter helicopter, Collision collision)
		{
			var info = helicopter.HelicopterInfo;
			if (info == null)
			{
				return;
			}
			if (collision.collider != null && collision.collider.name.Equals("water", StringComparison.OrdinalIgnoreCase))
			{
				info.HitPoints = 0f;
				return;
			}
			info.SetDamage(Mathf.Max(MinCollisionDamage, Mathf.RoundToInt(helicopter.Speed * CollisionDamagePerSpeed)));
		}
	}
}
