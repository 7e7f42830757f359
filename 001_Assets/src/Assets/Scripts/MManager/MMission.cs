using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.MManager
{
	/// <summary>
	/// The mission of a map: its actors. A map without scripted actors has an empty list, which
	/// the radar and the crosshair read as nothing to show.
	/// </summary>
	public class MMission : MonoBehaviour
	{
		public List<MActor> ACTORS = new List<MActor>();
	}
}
