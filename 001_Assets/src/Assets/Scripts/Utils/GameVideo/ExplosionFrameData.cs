/*
 * One explosion recorded in a replay frame: its type, a world position and a string array of extra
 * parameters.
 */
using UnityEngine;
using Assets.Scripts.World.Players;
using Assets.Scripts.Utils.ObjectManagers.ProjectileManager;

namespace Assets.Scripts.Utils.GameVideo
{
	public class ExplosionFrameData
	{
		public ExplosionFrameData()
		{
		}

		public ExplosionType ExplosionType { get; set; }
		
		public string[] Params { get; set; }

		public Vector3 Position { get; set; }  
	}
}
