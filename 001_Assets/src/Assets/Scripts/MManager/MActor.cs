using UnityEngine;

namespace Assets.Scripts.MManager
{
	/// <summary>
	/// One actor of a mission: its object in the scene, what it is, and its faction (a Team's
	/// number).
	/// </summary>
	public class MActor
	{
		public GameObject _gameobject;

		public MReference.ActorType _type;

		public int _fraction;
	}
}
