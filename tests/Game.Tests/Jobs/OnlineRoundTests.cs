/*
 * Plays online rounds of this machine's player against the bot and checks the rating table, the
 * HUD and pause pages, the round's end, a paid room's bank and a tournament server game. Scores
 * are injected with PlayerFactory.AddScore, whose first user scores on the second. Record
 * snapshots a rating row before and after a score, so the change can be compared with Worth, the
 * test's own copy of what a rating is worth. Time passes through GameRun.Frames at 30 frames a
 * second, so a round of Options.GameTime seconds is run out with GameTime * 30 frames. Top tells
 * which of two names the last GUI pass drew higher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.Scripts.Utils.GameVideo;
using Assets.Scripts.Utils.Network;
using Irrelevant.Assets.Scripts.World.Players;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
	/// <summary>
	/// An online round over the Photon stand-in, this machine's player against the bot: the rating,
	/// the pause menu with its statistics and chat, and the round's end.
	/// </summary>
	public class OnlineRoundTests
	{
		[Fact]
		public void ARoundKeepsTheRatingOnTheHudAndPausesWithStatisticsAndChat()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				OnlineRun.QuickJoin();
				Helicopter mine = PlayerFactory.GetMineHelicopter();
				Helicopter bot = PlayerFactory.HelicoptersInScene.First(helicopter => !helicopter.IsMine);
				// One score by the bot on this machine's player gives the table a clear leader.
				PlayerFactory.AddScore(bot.UserOrderNamber, mine.UserOrderNamber, 1);
				GameRun.Frames(1);

				Team winner;
				// The leader is the first row of the rating table, and the HUD has to list the
				// names in that order.
				string leader = PlayerFactory.GetHelicopter(GameContent.Instance.PlayersRating.GetRatingTable(out winner)[0].Key).UserName;
				Assert.Equal(leader, Top(bot.UserName, "Pilot"));
				// The enemy's marker is on the HUD only, not over the pause pages.
				GameRun.PlaceAhead(bot, 300f);
				GameRun.Frames(5);
				Assert.Contains(GameRun.Screen(), line => line.EndsWith("ggui target"));
				// Escape opens the pause page. It hides the marker but keeps the same order of
				// names in its statistics.
				GameRun.Key(KeyCode.Escape);
				GameRun.Frames(5);
				Assert.DoesNotContain(GameRun.Screen(), line => line.EndsWith("ggui target"));
				Assert.Equal(leader, Top(bot.UserName, "Pilot"));
				GameRun.Click("CHAT");
				EngineHost.Type("hello all");
				// Return sends the typed line. It is shown with the sender's name and becomes the
				// last entry in the chat list.
				GameRun.Key(KeyCode.Return);
				Assert.True(GameRun.Shows("Pilot: hello all"));
				Assert.Equal("hello all", GameContent.Instance.ChatMessages.Last().Message);
				GameRun.Click("OPTIONS");
				// Hiding chat is stored in the profile and removes the CHAT button from the pause
				// page.
				GameRun.Click("Hide chat");
				Assert.True(Profile.ProfileData.HideChat);
				Assert.False(GameRun.Shows("CHAT"), string.Join("\n", GameRun.Screen()));
				GameRun.Click("RESUME");
				Assert.False(GameContent.Instance.IsPaused);
				// Back on the HUD the marker is made anew; the one taken down went with its object.
				GameRun.PlaceAhead(bot, 300f);
				GameRun.Frames(5);
				Assert.Contains(GameRun.Screen(), line => line.EndsWith("ggui target"));
				// A child named GuiImage that has lost its GuiImage component would be a marker
				// left behind.
				Assert.DoesNotContain(GuiManager.Instance.transform.Cast<Transform>(), element => element.name == "GuiImage" && element.GetComponent<GuiImage>() == null);

				// Leaving goes back to the Menu scene and to no joined room.
				OnlineRun.LeaveToMenu();
				Assert.Equal("Menu", Application.loadedLevelName);
				Assert.False(PhotonNetworkManager.IsJoinedGame);
			});
		}

		[Fact]
		public void AKillMovesTheVictimsWorthACrashTheOwnAndTheSyncedRatingReplacesTheTable()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				OnlineRun.QuickJoin();
				int mine = PlayerFactory.GetMineHelicopter().UserOrderNamber;
				int bot = PlayerFactory.HelicoptersInScene.First(helicopter => !helicopter.IsMine).UserOrderNamber;
				var rating = GameContent.Instance.PlayersRating;
				// The table's string is taken before any score so it can be synced back at the
				// end.
				string synced = rating.GetRatingString();

				RatingRecord mineBefore = Record(mine);
				RatingRecord botBefore = Record(bot);
				// On a kill, the shooter gains the victim's worth and the victim loses half of it,
				// each rounded to three places. If the bot starts at 0, Worth(0) = 1.5^0 = 1, so
				// this player gains 1 and the bot loses 0.5.
				PlayerFactory.AddScore(mine, bot, 1);
				float worth = Worth(botBefore.Rating);
				Assert.Equal(mineBefore.Rating + (float)Math.Round(worth, 3), Record(mine).Rating, 3);
				Assert.Equal(botBefore.Rating + (float)Math.Round(-worth / 2, 3), Record(bot).Rating, 3);
				Assert.Equal(mineBefore.HitCount + 1, Record(mine).HitCount);
				Assert.Equal(botBefore.DeathCount + 1, Record(bot).DeathCount);

				RatingRecord afterKill = Record(mine);
				// A score against user 0 with value 0 is a crash, and the pilot loses the worth of
				// his own rating. From a rating of 1, Worth(1) = 2 - 1/1.4 ≈ 1.286, which leaves
				// about -0.286.
				PlayerFactory.AddScore(mine, 0, 0);
				Assert.Equal(afterKill.Rating - (float)Math.Round(Worth(afterKill.Rating), 3), Record(mine).Rating, 3);
				Assert.Equal(afterKill.DeathCount + 1, Record(mine).DeathCount);

				// The synced string replaces the whole table, undoing both scores, and sets the
				// time left in the round.
				GameContent.Instance.RpcSynkRating(synced, 100f);
				Assert.Equal(synced, rating.GetRatingString());
				Assert.Equal(100f, rating.LeftGameTime);
			});
		}

		[Fact]
		public void TheRoundEndsWithItsResultsPaidANewRankShownAndPlayAgainStartsTheNext()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// One experience point short of Corporal, so the round's pay has to raise the
				// rank.
				Profile.Pilot.Experience = RankHelper.GetMinExperienceForRank(Rank.Corporal) - 1;
				int money = Profile.Pilot.Money;
				OnlineRun.QuickJoin();
				// GameTime seconds at 30 frames a second runs the whole round out.
				GameRun.Frames(Options.GameTime * 30);

				Assert.Equal(GuiMenuInGamePauseDialog.MultiplayerPauseRoundResult, GuiMenuInGamePause.Dialog);
				Assert.True(GameRun.Shows("New rank achieved"));
				Assert.Equal(Rank.Corporal, Profile.Pilot.Rank);
				Assert.True(Profile.Pilot.Money > money);
				Assert.Contains(Debug.LoggedLines, line => line.StartsWith("Log: Analytics event: Online / on_end"));
				// Each OK dismisses one notice of the round's end. The loop stops when none is
				// left, and the results page remains.
				while (GameRun.Shows("OK"))
					GameRun.Click("OK");
				Assert.True(GameRun.Shows("Pilot"));
				GameRun.Click("PLAY");
				GameRun.Frames(OnlineRun.LoadFrames);

				Assert.Equal(GuiMenuInGamePauseDialog.MultiplayerPauseStatistics, GuiMenuInGamePause.Dialog);
				// The next round's clock starts again, within 5 seconds of a full round.
				Assert.True(GameContent.Instance.PlayersRating.LeftGameTime > Options.GameTime - 5);
			});
		}

		[Fact]
		public void TheBottomPlayerOfARoundIsPaidTheMinimumEvenWithAPositiveRating()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				OnlineRun.QuickJoin();
				int mine = PlayerFactory.GetMineHelicopter().UserOrderNamber;
				int bot = PlayerFactory.HelicoptersInScene.First(helicopter => !helicopter.IsMine).UserOrderNamber;
				Team winner;
				// The rating string lists each user id and its values after a colon, with entries
				// separated by semicolons and a last value after the bar. This player is given 2
				// where the bot has 5, and the test expects him to be paid as the bottom player.
				var results = GameContent.Instance.PlayersRating.CalculateExperience(mine + ":2,1,1,True;" + bot + ":5,3,1,True|4", out winner);
				// The expected pay is 1000 experience, scaled by the multiplier of the pilot's
				// helicopter.
				Assert.Equal(1000f * RankHelper.GetHelicopterExperienceMultiplier(Profile.Pilot.HelicopterModelType), results[mine].Experience, 3);
			});
		}

		[Fact]
		public void ThePaidRoomsBankGoesToTheLocalWinnerAndMenuLeavesIt()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// A two-player room with a fee of 5 and a round of 180 seconds.
				OnlineRun.MakeServer("Pot", Level.AirField, 180, 5, 2);
				OnlineRun.OpenServerList();
				GameRun.Click("Pot");
				GameRun.Click("Join");
				GameRun.Click("Yes");
				// Enough frames to load the room and then play the whole 180-second round at 30
				// frames a second.
				GameRun.Frames(OnlineRun.LoadFrames + 180 * 30);

				// The pilot starts with 20 gold and pays 5 to join. As the local winner he takes
				// the bank of 5 back: 15 + 5 = 20.
				Assert.Equal(20, Profile.Pilot.Gold);
				Assert.True(GameRun.Shows("You won the paid game and take 5 gold!"));
				GameRun.Click("OK");
				// A paid room offers no PLAY again; only the main menu leads out.
				Assert.False(GameRun.Shows("PLAY"));
				GameRun.Click("MAIN MENU");
				GameRun.Frames(OnlineRun.LoadFrames);
				Assert.Equal("Menu", Application.loadedLevelName);
			});
		}

		[Fact]
		public void TheTournamentServerModePlaysItsGameStoresThePlacesAndRecordsTheReplay()
		{
			Isolated.Run(() =>
			{
				var players = new[] { new { Id = 1, UserId = 901, PilotName = "Ace" }, new { Id = 2, UserId = 902, PilotName = "Bee" } };
				// The game started 58 seconds ago on the UTC clock with a Duration of 1 minute, so
				// it ends within seconds of real time.
				var game = new { Id = 77, RoundLevel = 1, StatusId = 1, Duration = 1, RoomName = "Final 77", StartTime = DateTime.UtcNow.AddSeconds(-58), Players = players };
				int tournamentId = TournamentTests.AddTournament(statusId: 2, games: new[] { game });
				GameRun.Start(serverGame: "77");
				// The end is driven by the wall clock. The loop sleeps 50 ms between 5-frame steps
				// until the results page shows, up to 400 times or about 20 seconds.
				for (int i = 0; i < 400 && GuiMenuInGamePause.Dialog != GuiMenuInGamePauseDialog.MultiplayerPauseRoundResult; i++)
				{
					Thread.Sleep(50);
					GameRun.Frames(5);
				}

				Assert.Equal(GuiMenuInGamePauseDialog.MultiplayerPauseRoundResult, GuiMenuInGamePause.Dialog);
				// The MAIN MENU button is centred horizontally, at x 480.
				Assert.Equal(480f, GUI.LastPass.First(record => record.Text == "MAIN MENU").Rect.center.x);
				JToken stored = JObject.Parse(GameServerStandIn.GetTournamentJson(tournamentId))["Games"][0];
				// Status 3 marks a played game, the same status FinishedGame in TournamentTests
				// uses.
				Assert.Equal(3, (int)stored["StatusId"]);
				Assert.Contains(stored["Results"], result => (int)result["UserId"] == 901);
				// The replay is written under persistentDataPath/Game and named after the game id.
				// Its first line is the header that maps user ids to pilot names, and frame lines
				// follow.
				string[] replay = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "Game", "77.cv"));
				Assert.Equal("Ace", JsonUtils.DeserializeJson<VideoHeader>(replay[0]).Players["901"]);
				Assert.True(replay.Length > 1);
			});
		}

		/// <summary>
		/// Copies the three fields into a new record, so a snapshot taken before a score keeps its
		/// values even if the table updates its records in place.
		/// </summary>
		private static RatingRecord Record(int userId)
		{
			Team winner;
			RatingRecord record = GameContent.Instance.PlayersRating.GetRatingTable(out winner).First(row => row.Key == userId).Value;
			return new RatingRecord { Rating = record.Rating, HitCount = record.HitCount, DeathCount = record.DeathCount };
		}

		/// <summary>
		/// What a player's rating is worth to the one who shoots him down.
		/// </summary>
		private static float Worth(float rating)
		{
			// A positive rating is worth between 1 and 2, rising toward 2; for example, 1 gives 2
			// - 1/1.4 ≈ 1.286. A rating of zero or less is worth 1.5 to that power, at most 1: 0
			// gives 1, and -2 gives 1/2.25 ≈ 0.444.
			return rating > 0 ? 2 - Mathf.Pow(1.4f, -rating) : Mathf.Pow(1.5f, rating);
		}

		/// <summary>
		/// Which of two names the screen (the HUD or the statistics) shows higher up.
		/// </summary>
		private static string Top(string first, string second)
		{
			// Only the two names' records are compared, smallest y first, so the name drawn higher
			// wins. It throws if neither name is drawn.
			return GUI.LastPass.Where(record => record.Text == first || record.Text == second).OrderBy(record => record.Rect.y).First().Text;
		}
	}
}
