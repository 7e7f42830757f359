using System;
using System.Collections.Generic;
using GameCenterUtils.Models;
using Plugins.GameCenter.Web;

namespace Plugins.GameCenter
{
	/// <summary>
	/// The game's own players' hub ("game center", not Apple's): the signed-in hub user, the
	/// friends, the private messages, and finding the hub users of game profiles. Nothing is known
	/// until the player signs in to the hub.
	/// </summary>
	public static class ChaosGameCenterManager
	{
		private const string ServiceUrl = "http://userservice.example/GameCenterService.svc/";
		private const int TimeoutSec = 60;

		/// <summary>
		/// The signed-in hub user; null until signed in.
		/// </summary>
		public static User MineUser { get; private set; }

		/// <summary>
		/// The signed-in user's friends; null until loaded.
		/// </summary>
		public static List<User> Frends { get; private set; }

		/// <summary>
		/// Fetches the signed-in user's private messages: nothing to fetch, since signing in to the hub
		/// is not in this code (MineUser stays null).
		/// </summary>
		public static void LoadPrivateMessages()
		{
		}

		/// <summary>
		/// Finds the hub users of the game profiles (ids separated by commas); onFound gets them
		/// when the server has answered.
		/// </summary>
		public static void SearchUsersByUserProfileIds(string userProfileIds, Action<List<User>> onFound)
		{
			WebRequestManager.AddWebRequest(ServiceUrl + "SearchUsersByUserProfileIds?userProfileIds=" + Uri.EscapeDataString(userProfileIds), TimeoutSec, delegate(WwwRequest sender, string result)
			{
				if (!sender.HasError && onFound != null)
				{
					onFound(JsonUtils.DeserializeJsonList<User>(result));
				}
			});
		}
	}
}
