using Assets.Scripts.Utils.Network;
using UnityUtils.Secure;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Irrelevant.Assets.Scripts.Utils.Network
{
	/// <summary>
	/// One Photon room as the server list shows it. The room's size is kept as MaxConnections, the
	/// number of players less one, as the new-server screen stores it; the rest is read from the
	/// room's properties listed in the lobby, under the keys below.
	/// </summary>
	public class ServerInformation
	{
		internal const string ServerTypeKey = "st";
		internal const string NameKey = "sn";
		internal const string MapKey = "map";
		internal const string GameTimeKey = "gt";
		internal const string GameCostKey = "gc";

		/// <summary>
		/// The room properties the lobby lists, so that a server can be shown before it is joined.
		/// </summary>
		internal static readonly string[] ListedKeys = { ServerTypeKey, NameKey, MapKey, GameTimeKey, GameCostKey };

		public ServerInformation(RoomInfo room)
		{
			Hashtable properties = room.customProperties;
			RoomName = room.name;
			Name = Parser.To(properties[NameKey], room.name);
			// A room that names no map (or one unknown here) shows the first map of the menu's list.
			Map = Parser.To(properties[MapKey], Level.MexicanGulf);
			GameTime = Parser.To(properties[GameTimeKey], 0);
			GameCost = new SecureInt32(Parser.To(properties[GameCostKey], 0));
			ServerType = Parser.To(properties[ServerTypeKey], ServerType.General);
			ConnectedPlayers = room.playerCount;
			MaxConnections = room.maxPlayers - 1;
		}

		/// <summary>
		/// The Photon room's name, which identifies the server.
		/// </summary>
		public string RoomName { get; private set; }

		/// <summary>
		/// The name its creator gave the server.
		/// </summary>
		public string Name { get; private set; }

		public ServerType ServerType { get; private set; }

		public Level Map { get; private set; }

		/// <summary>
		/// The round's length in seconds.
		/// </summary>
		public int GameTime { get; private set; }

		/// <summary>
		/// The entry fee in gold (0 for a free server).
		/// </summary>
		public SecureInt32 GameCost { get; private set; }

		public int ConnectedPlayers { get; private set; }

		/// <summary>
		/// The most players the server takes, less one.
		/// </summary>
		public int MaxConnections { get; private set; }

		public bool HasMaxConnections
		{
			get { return ConnectedPlayers > MaxConnections; }
		}
	}
}
