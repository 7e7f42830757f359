/*
 * Holds one player's mutable counters, last world position, rating and availability flag, with no
 * behavior.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.World.Players
{
  public class RatingRecord
  {
    public int DeathCount;
    public int HitCount;
    public Vector3 LastPosition;
    public float Rating;
    public bool IsAvailable;
  }
}
