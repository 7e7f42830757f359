/*
 * Drives the online menus with clicks on the immediate-mode GUI and checks what the last GUI pass
 * drew. Each test runs inside Isolated.Run and starts at the main menu. Servers are built with
 * OnlineRun.MakeServer, which creates a room through the game's own call and then leaves it, so
 * the room is still listed when the server list opens. Order reads the top-to-bottom order of the
 * three server names from the last pass, and the sorting test checks it after every header click.
 * The join tests then check the pilot's gold, the loaded level and the room's properties after the
 * fee question is answered.
 */
using System.Linq;
using Assets.Scripts.Utils.Network;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
	/// <summary>
	/// The online menus over the Photon stand-in: the player servers' list, a new server, quick join.
	/// </summary>
	public class OnlineMenuTests
	{
		[Fact]
		public void TheHeadersSortTheListByNameMapTimePlayersAndCostBothWays()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				OnlineRun.MakeServer("alpha", Level.MexicanGulf, 600, 1, 8);
				OnlineRun.MakeServer("Bravo", Level.HongKong, 240, 0, 3);
				OnlineRun.MakeServer("charlie", Level.Islands, 420, 2, 5);
				OnlineRun.OpenServerList();

				// Before any header is clicked, the list is in this order. The three servers
				// differ in every column, so each sort gives its own order.
				Assert.Equal("Bravo charlie alpha", Order());
				// Clicks and expected orders pair by index, and a second click on the same header
				// reverses the first. Server name gives alpha, Bravo, charlie and then the
				// reverse; it ignores case, since an ordinal sort would put Bravo first. Time
				// sorts 600, 420, 240 seconds and then the reverse. Players sorts 8, 5, 3, and
				// Cost sorts 2, 1, 0.
				string[] clicks = { "Players", "Server name", "Server name", "Map", "Map", "Time", "Time", "Cost" };
				string[] orders =
				{
					"alpha charlie Bravo", "alpha Bravo charlie", "charlie Bravo alpha", "charlie Bravo alpha",
					"alpha Bravo charlie", "alpha charlie Bravo", "Bravo charlie alpha", "charlie alpha Bravo"
				};
				for (int i = 0; i < clicks.Length; i++)
				{
					GameRun.Click(clicks[i]);
					Assert.Equal(orders[i], Order());
				}
				// Back from the server list returns to the main menu dialog.
				GameRun.Click("Back");
				Assert.Equal(GameDialog.MainMenu, DialogsHelper.CurrentDialog);
			});
		}

		[Fact]
		public void TheServerListShowsTheRoomsOfThisRunAndJoinsOneTakingItsFeeOnlyWhenConfirmed()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				OnlineRun.MakeServer("Gold rush", Level.AirField, 300, 5, 4);
				// 3 gold against the room's fee of 5 leaves the pilot 2 short, which the top-up
				// question below names.
				Profile.Pilot.Gold = 3;
				OnlineRun.OpenServerList();
				// 300 seconds is shown as 5:00, and 0/4 is nobody yet in a room of 4 players.
				foreach (string shown in new[] { "Gold rush", "5:00", "0/4" })
					Assert.True(GameRun.Shows(shown), shown);
				// The list draws the map's picture under the level's name.
				Assert.Contains(GUI.LastPass, record => record.TextureName == "AirField");
				GameRun.Click("Gold rush");
				GameRun.Click("Join");
				Assert.True(GameRun.Shows("You need 2 more Gold. Do you want to top up?"));
				GameRun.Click("No");

				// With enough gold, answering No to the fee question still takes nothing and joins
				// nothing.
				Profile.Pilot.Gold = 20;
				GameRun.Click("Join");
				GameRun.Click("No");
				Assert.Equal(20, Profile.Pilot.Gold);
				Assert.False(PhotonNetworkManager.IsJoinedGame);

				// A server gone from the list while its fee is asked for is neither paid for nor joined.
				GameRun.Click("Join");
				// The disconnect lands while the fee question is open. The two frames let the list
				// react before Yes is answered.
				PhotonNetwork.Disconnect();
				GameRun.Frames(2);
				GameRun.Click("Yes");
				Assert.Equal(20, Profile.Pilot.Gold);
				Assert.False(PhotonNetworkManager.IsJoinedGame);
				// After reconnecting, the server has to be picked again before Join.
				PhotonNetworkManager.Connect();
				GameRun.Frames(2);
				GameRun.Click("Gold rush");

				GameRun.Click("Join");
				GameRun.Click("Yes");
				GameRun.Frames(OnlineRun.LoadFrames);

				// The fee of 5 is taken only on Yes: 20 - 5 = 15.
				Assert.Equal(15, Profile.Pilot.Gold);
				Assert.Equal("AirField", Application.loadedLevelName);
				Assert.True(PhotonNetworkManager.IsUserCustomServer);
				// The room carries the server name under the property key sn, and Options.GameCost
				// holds the room's cost of 5.
				Assert.Equal("Gold rush", PhotonNetwork.room.customProperties["sn"]);
				Assert.Equal(5, Options.GameCost);
			});
		}

		[Fact]
		public void TheNewServerScreenMakesAPaidRoomThatTheListThenShows()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// The pilot gets exactly the least experience of the rank needed for personal
				// servers, which is what the Create screen below needs.
				Profile.Pilot.Experience = RankHelper.GetMinExperienceForRank(RankHelper.MinRankForCreatingPersonalServers);
				OnlineRun.OpenServerList();
				GameRun.Click("Create");
				GameRun.Click("Islands");
				// Each click moves one setting on the new-server screen, with two frames after it
				// for the GUI to take it. The asserts below expect a fee of 5 gold, 4:00 and 3
				// players after these clicks.
				foreach (Vector2 slider in new[] { new Vector2(195, 173), new Vector2(552, 173), new Vector2(526, 273) })
				{
					EngineHost.Click(slider.x, slider.y);
					GameRun.Frames(2);
				}
				// Gold is read just before Create, so the fee is checked as a difference whatever
				// the profile started with.
				int gold = Profile.Pilot.Gold;
				GameRun.Click("Create");
				GameRun.Click("Yes");
				GameRun.Frames(OnlineRun.LoadFrames);

				Assert.Equal("Islands", Application.loadedLevelName);
				Assert.Equal(gold - 5, Profile.Pilot.Gold);
				Assert.Equal(3, PhotonNetwork.room.maxPlayers);
				OnlineRun.LeaveToMenu();
				OnlineRun.OpenServerList();
				// After leaving, the room stays in the list under the default name built from the
				// pilot's name, with its fee, time and player count.
				foreach (string shown in new[] { "Pilot's game", "5", "4:00", "0/3" })
					Assert.True(GameRun.Shows(shown), shown);
			});
		}

		[Fact]
		public void OnlineJoinsTheOpenGeneralRoomOrMakesOne()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// A server made first leaves its map and time in Options; the general round must
				// not take them.
				OnlineRun.MakeServer("Bravo", Level.HongKong, 240, 0, 3);
				OnlineRun.QuickJoin();

				// A general round's own map and time, not those of the server made before.
				Assert.Equal(Options.DefaultLevel.ToString(), Application.loadedLevelName);
				Assert.Equal(Options.DefaultGameTime, Options.GameTime);
				Assert.True(PhotonNetworkManager.IsJoinedGame && !PhotonNetworkManager.IsUserCustomServer);
				// The room's name is kept so the second quick join can be shown to land in the
				// same general room instead of making another.
				string general = PhotonNetwork.room.name;
				OnlineRun.LeaveToMenu();
				OnlineRun.QuickJoin();

				Assert.Equal(general, PhotonNetwork.room.name);
			});
		}

		private static string Order()
		{
			string[] names = { "alpha", "Bravo", "charlie" };
			// Only label records whose text is one of the three names count. They are sorted by y,
			// so the topmost row comes first; a name drawn twice would appear twice.
			return string.Join(" ", GUI.LastPass.Where(record => record.Kind == "label" && names.Contains(record.Text)).OrderBy(record => record.Rect.y).Select(record => record.Text));
		}
	}

	/// <summary>
	/// Steps of the online tests: the main menu after the first start, the way into and out of games.
	/// </summary>
	internal static class OnlineRun
	{
		/// <summary>
		/// Frames given to a scene change, used after every join, load and leave.
		/// </summary>
		public const int LoadFrames = 100;

		public static void OpenServerList()
		{
			GameRun.Click("Play");
			GameRun.Click("Player games");
		}

		public static void QuickJoin()
		{
			GameRun.Click("Play");
			GameRun.Click("Online");
			GameRun.Frames(LoadFrames);
		}

		public static void LeaveToMenu()
		{
			GameRun.Key(KeyCode.Escape);
			GameRun.Click("MAIN MENU");
			GameRun.Frames(LoadFrames);
		}

		/// <summary>
		/// A room made by the game's own call, as the new-server screen makes it, then left.
		/// </summary>
		public static void MakeServer(string name, Level map, int gameTime, int cost, int players)
		{
			// CreateNewServer reads these Options as the new-server screen would set them. They
			// stay set after this method returns.
			Options.NewServerName = name;
			Options.SelectedLevel = map;
			Options.GameTime = gameTime;
			Options.GameCost = cost;
			// The option counts the players besides the one who makes the server. Passing 4
			// players stores 3 here, and the list then shows 0/4.
			Options.MaxPlayersWithoutServerCurrent = players - 1;
			GuiMenuCommon.CreateNewServer();
			GameRun.Frames(LoadFrames);
			// Leaving returns to the main menu, where each caller carries on; the room itself
			// stays listed.
			LeaveToMenu();
		}
	}
}
