// Stand-in for the Photon client library (ExitGames.Client.Photon, not available here): Photon's Hashtable.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	/// <summary>
	/// Photon's property table: a dictionary whose indexer answers null for a missing key.
	/// </summary>
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get
			{
				object value;
				TryGetValue(key, out value);
				return value;
			}
			set
			{
				base[key] = value;
			}
		}
	}
}
