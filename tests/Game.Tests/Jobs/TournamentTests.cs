/*
 * Drives the tournament screens, whose NGUI objects are reached by path under Info, Message and
 * GameResult. It uses tournaments from the server's data file and ones added with AddTournament.
 * The tests cover registration and its fee, buying or borrowing a required helicopter, the wait
 * for and start of the pilot's game, paged results, replays and winners' pictures. Replay builds a
 * replay file in the format VideoHelper writes, and the VideoFileReader tests read it back on the
 * reader's own thread, using FramesWhile and ManualResetEventSlim waits to give that thread time.
 * FinishedGame builds played games whose players take places in the order given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.Utils.GameVideo;
using Assets.Scripts.World.Players;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
	public class TournamentTests
	{
		/// <summary>
		/// Paths of the tournament screen's info panel and message box, which StoreTests also uses.
		/// </summary>
		internal const string Info = "Tournament View Info";
		internal const string Message = "Tournament Message";
		private const string GameResult = "Tournament View Game Result";

		/// <summary>
		/// Opens the tournament screen from the main menu and selects the tournament in its list.
		/// The server's data file holds 1 Spring Cup (open, fee 5), 2 Gold Cup (open, fee 50),
		/// 3 Black Hawk Cup (open, UH-60 only), 4 Night Cup (registration closed), 5 Summer Cup
		/// (under way, the pilot's game 52 two minutes ahead, a test drive in the AT-99) and
		/// 6 Winter Cup (finished, the replay of its final 62).
		/// </summary>
		internal static void Open(int tournamentId)
		{
			GameRun.Click("Tournaments");
			GameRun.ClickNgui("Tournaments Grid/Tournament " + tournamentId);
		}

		/// <summary>
		/// A tournament open for registration (status 1) in two hours, with two players, an entry fee
		/// of 5 gold and the given extra requirements.
		/// </summary>
		internal static int AddTournament(object requirements = null, int statusId = 1, object games = null)
		{
			// The tournament is sent to the server as JSON. Games defaults to an empty list.
			JObject tournament = JObject.FromObject(new
			{
				Name = "Spring Cup",
				Description = "Six pilots, one winner",
				StatusId = statusId,
				RegionId = 2,
				StartTime = DateTime.UtcNow.AddHours(2),
				RegistrationTillTime = DateTime.UtcNow.AddHours(2),
				RegisteredPlayersCount = 2,
				Players = new[] { new { UserId = 901, Id = 1, PilotName = "Ace" }, new { UserId = 902, Id = 2, PilotName = "Bee" } },
				Games = games ?? new object[0]
			});
			// Any requirements object becomes the Requirements JSON. Price is set afterwards, so a
			// Price passed in is replaced by 5.
			JObject rules = JObject.FromObject(requirements ?? new object());
			rules["Price"] = 5;
			tournament["Requirements"] = rules;
			// The server returns the new tournament's id, which the tests then open the tournament
			// by.
			return GameServerStandIn.AddTournament(tournament.ToString());
		}

		/// <summary>
		/// Runs frames while the condition holds, at most 1000, letting the replay reader's thread run
		/// between them.
		/// </summary>
		private static void FramesWhile(Func<bool> condition)
		{
			// At most 1000 rounds of 10 ms and one frame, about 10 seconds of wall time. If the
			// condition still holds after that, the loop just ends and the caller's next check
			// fails.
			for (int i = 0; i < 1000 && condition(); i++)
			{
				Thread.Sleep(10);
				GameRun.Frames(1);
			}
		}

		/// <summary>
		/// A played game of the round (1 the final) with its players (user ids 901, 902, ...) and
		/// their results in that order of places.
		/// </summary>
		private static object FinishedGame(int id, int roundLevel, params string[] pilots)
		{
			// For pilots Dan and Eve in game 81, Dan is user 901 in place 1 with rating 100, and
			// Eve is user 902 in place 2 with rating 99.
			return new
			{
				Id = id,
				RoundLevel = roundLevel,
				StatusId = 3,
				StartTime = DateTime.UtcNow.AddHours(-1),
				Players = pilots.Select((name, i) => new { UserId = 901 + i, Id = i + 1, PilotName = name }).ToArray(),
				Results = pilots.Select((name, i) => new { UserId = 901 + i, GameId = id, Place = i + 1, Rating = 100.0 - i }).ToArray()
			};
		}

		/// <summary>
		/// A replay as VideoHelper writes it: the header line, then one line per 100 frames. In frame
		/// i the MD 500 of user 5 is at x = 10 i; frame 10 has a helicopter explosion, frame 12 the
		/// message that Ace crashed.
		/// </summary>
		private static string Replay(int frameCount)
		{
			var header = new VideoHeader { Framerate = 15, Map = Level.MexicanGulf, Players = new Dictionary<string, string> { { "5", "Ace" } }, ProtocolVersion = 1 };
			var text = new StringBuilder(JsonUtils.SerializeToJson(header) + Environment.NewLine);
			var block = new List<VideoFrame>();
			for (int i = 0; i < frameCount; i++)
			{
				var frame = new VideoFrame();
				// The MD 500's x grows by 10 per frame, so frame 230 sits at x 2300.
				frame.HelicopterFrameDatas.Add(new HelicopterFrameData { UserId = 5, HelicopterModel = HelicopterModelType.Md500, Position = new Vector3(10 * i, 50, 0), Rotation = Quaternion.identity, Visible = true });
				if (i == 10)
					frame.FrameExplosions.Add(new ExplosionFrameData { ExplosionType = ExplosionType.HelicopterExplosion, Position = new Vector3(1, 2, 3) });
				if (i == 12)
					frame.FrameMessages.Add(new MessageFrameData { MessageType = GuiMessageType.UserCrashed, MessageParams = new[] { "Ace" } });
				block.Add(frame);
				// A block is written when it is full or at the last frame. With 100 frames a
				// block, 250 frames give three block lines (100, 100 and 50 frames) after the
				// header.
				if (block.Count == VideoHelper.FramesInBlock || i == frameCount - 1)
				{
					text.Append(JsonUtils.SerializeToJson(block) + Environment.NewLine);
					block.Clear();
				}
			}
			return text.ToString();
		}

		[Fact]
		public void TheTournamentsButtonShowsTheTournamentAndJoiningTakesTheEntryFee()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// Tournament 4 has registration closed, and the refusal takes nothing from the 20
				// gold the pilot starts with.
				Open(4);
				GameRun.ClickNgui("Button Register");
				Assert.Equal("Registration is closed", GameRun.Label(Message + "/Label Text"));
				GameRun.ClickNgui(Message + "/Button Ok");
				Assert.Equal(20, Profile.Pilot.Gold);

				GameRun.ClickNgui("Tournaments Grid/Tournament 1");
				Assert.Equal("Spring Cup", GameRun.Label(Info + "/Label Name"));
				Assert.Equal("Eight pilots, one winner", GameRun.Label(Info + "/Label Description"));
				Assert.StartsWith("Starts: ", GameRun.Label(Info + "/Info Default/Label Time"));
				Assert.Equal("2", GameRun.Label(Info + "/Button Players/Label"));
				Assert.Equal("15 Gold!", GameRun.Label(Info + "/Info Default/Label Prize"));
				// The requirement list carries NGUI colour codes; here it holds only the fee, in
				// the normal colour.
				Assert.Equal("[F0F0F0]Entry fee: 5 Gold\n", GameRun.Label(Info + "/Label Requirements List"));
				GameRun.ClickNgui(Info + "/Button Players");
				Assert.Equal("1. Ace\n2. Bee", GameRun.Label("Players/Label Players"));

				// Registering takes the fee (20 - 5 = 15), adds the pilot to the server's
				// tournament, raises the count from 2 to 3 and removes the Register button.
				GameRun.ClickNgui("Button Register");

				Assert.Equal(15, Profile.Pilot.Gold);
				Assert.Contains("\"UserId\": " + Profile.UserId, GameServerStandIn.GetTournamentJson(1));
				Assert.Equal("Spring Cup", GameRun.Label(Info + "/Label Name"));
				Assert.Equal("3", GameRun.Label(Info + "/Button Players/Label"));
				Assert.Null(GameObject.Find("Button Register"));
			});
		}

		[Fact]
		public void WithoutEnoughGoldJoiningOffersToTopUpAndTakesNothing()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				Open(2);

				// Tournament 2 costs 50 against 20 gold, so the message asks for the 30 missing.
				GameRun.ClickNgui("Button Register");
				Assert.Equal("You need 30 more Gold. Do you want to top up?", GameRun.Label(Message + "/Label Text"));
				// No closes only the message and keeps the tournament screen open.
				GameRun.ClickNgui(Message + "/Button No");
				Assert.Null(GameObject.Find(Message));
				Assert.NotNull(GameObject.Find(Info));

				GameRun.ClickNgui("Button Register");
				// Yes leaves the tournament screen for topping up and sets the flag to show it
				// again. Nothing is taken and nothing is registered.
				GameRun.ClickNgui(Message + "/Button Yes");
				GameRun.Frames(30);

				Assert.Equal(20, Profile.Pilot.Gold);
				Assert.DoesNotContain("\"UserId\": " + Profile.UserId, GameServerStandIn.GetTournamentJson(2));
				Assert.Null(GameObject.Find(Info));
				Assert.True(CommonGameObject.Instance.NeedToShowTournamentMenuOnAwake);
			});
		}

		[Fact]
		public void TheBackButtonAndEscapeLeaveTheTournamentScreenForTheMainMenu()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				GameRun.Click("Tournaments");
				Assert.DoesNotContain(GUI.LastPass, record => record.TextureName == "MenuLogo");
				GameRun.ClickAt(205, 570); // where the main menu's Hangar is, under the screen
				// The click does not reach the main menu under the tournament screen: the dialog
				// stays the main menu and the Hangar does not open.
				Assert.Equal(GameDialog.MainMenu, DialogsHelper.CurrentDialog);
				// Back and Escape each close the screen, and 30 frames later the main menu's logo
				// is drawn again.
				GameRun.ClickNgui("Button Back");
				GameRun.Frames(30);
				Assert.Null(GameObject.Find(Info));
				Assert.Contains(GUI.LastPass, record => record.TextureName == "MenuLogo");

				GameRun.Click("Tournaments");
				GameRun.Key(KeyCode.Escape);
				GameRun.Frames(30);
				Assert.Null(GameObject.Find(Info));
				Assert.Contains(GUI.LastPass, record => record.TextureName == "MenuLogo");
			});
		}

		[Fact]
		public void TheMainMenuCountsDownToThePilotsNextGameAndNamesATournamentToJoin()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// Game 52 is two minutes ahead in the data file, so the countdown reads 2m. Spring
				// Cup is the tournament offered to join.
				GameRun.Frames(30);
				Assert.True(GameRun.Shows("2m"), string.Join("\n", GameRun.Screen()));
				Assert.True(GameRun.Shows("Spring Cup"));
				Assert.Equal(GuiMenuTournamentNotification.TournamentStatus.Playing, GuiMenuTournamentNotification.TournamentStatusToDraw);

				// A click clears the banner, which then leaves with the logo and does not come back empty.
				Rect banner = GUI.LastPass.First(record => record.TextureName == "MenuAction").Rect;
				// Clicks the centre of the banner's rect.
				GameRun.ClickAt(banner.x + banner.width / 2, banner.y + banner.height / 2);
				Assert.False(GameRun.Shows("Spring Cup"));
				// After the Hangar and back, 60 frames after Escape the logo has returned and the
				// banner has not.
				GameRun.Click("Hangar");
				GameRun.Frames(30);
				GameRun.Key(KeyCode.Escape);
				GameRun.Frames(60);
				Assert.Contains(GUI.LastPass, record => record.TextureName == "MenuLogo");
				Assert.DoesNotContain(GUI.LastPass, record => record.TextureName == "MenuAction");
			});
		}

		[Fact]
		public void ARequiredHelicopterTheRankAllowsIsBoughtForGameMoneyUnlessTheTournamentLendsIt()
		{
			Isolated.Run(() =>
			{
				// Two added tournaments: one requires the UH-1, and the other lends the AT-99 as a
				// test drive.
				int id = AddTournament(new { HelicopterModelType = (int)HelicopterModelType.Uh1 });
				int lent = AddTournament(new { HelicopterModelType = (int)HelicopterModelType.At99, IsHelicopterTestDrive = true });
				GameRun.StartAtMainMenu();
				// Enough game money for the helicopter. The 40000 left below puts its price at
				// 100000 - 40000 = 60000.
				Profile.Pilot.Money = 100000;
				// A test drive lends its helicopter: not listed, and the pilot may join without it.
				Open(lent);
				Assert.Null(GameObject.Find(Info + "/Info Default"));
				Assert.Equal("heli at99", GameObject.Find(Info + "/Info Test Drive/Sprite Helicopter").GetComponent<UISprite>().spriteName);
				Assert.Equal("[F0F0F0]Entry fee: 5 Gold\n", GameRun.Label(Info + "/Label Requirements List"));
				Assert.NotNull(GameObject.Find("Button Register"));

				GameRun.ClickNgui("Tournaments Grid/Tournament " + id);
				// The missing helicopter's line is red ([FF1313]), and Register stays hidden until
				// the pilot owns the helicopter.
				Assert.Equal("[FF1313]Helicopter: Uh1\n[F0F0F0]Entry fee: 5 Gold\n", GameRun.Label(Info + "/Label Requirements List"));
				Assert.Null(GameObject.Find("Button Register"));

				GameRun.ClickNgui(Info + "/Button Buy Helicopter");
				// The purchase is paid in game money and leaves 40000, and the buy button goes
				// away.
				GameRun.ClickNgui(Message + "/Button Yes");

				Assert.True(ProfileHelicopterHelper.HasHelicopter(HelicopterModelType.Uh1));
				Assert.Equal(40000, Profile.Pilot.Money);
				Assert.Null(GameObject.Find(Info + "/Button Buy Helicopter"));
			});
		}

		[Fact]
		public void ThePilotsGameWaitsForItsStartCountingDownThenIsFlownInTheLentHelicopter()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				GameRun.Click("Tournaments");
				// Without picking from the list, the tree shown holds game 52, the pilot's game.
				GameRun.ClickNgui(Info + "/Button Tree");
				GameRun.ClickNgui("Tree/Games Grid/Game 52");
				GameRun.Frames(OnlineRun.LoadFrames);

				Assert.Equal(GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound, GuiMenuInGamePause.Dialog);
				// Reads the seconds from the sixth word of the countdown. In "The next round
				// starts in 118", Split(' ')[5] is "118".
				Func<int> seconds = () => int.Parse(GUI.LastPass.Select(record => record.Text ?? "").First(text => text.StartsWith("The next round starts in ")).Split(' ')[5]);
				int first = seconds();
				// 90 frames take 3 seconds off the countdown, at 30 frames to a second. No rating
				// exists before the round starts.
				GameRun.Frames(90);
				Assert.Equal(first - 3, seconds());
				Assert.Null(GameContent.Instance.PlayersRating);

				// Running out the countdown starts the round on the statistics page, with the HUD
				// hidden.
				GameRun.Frames(first * 30);
				Assert.Equal(GuiMenuInGamePauseDialog.MultiplayerPauseStatistics, GuiMenuInGamePause.Dialog);
				Assert.False(GameContent.Instance.GuiObject.activeSelf);
				Assert.True(GameContent.Instance.PlayersRating.IsTournament);
				Assert.Equal(52, GameContent.Instance.PlayersRating.Tournament.Id);
				Helicopter mine = PlayerFactory.GetMineHelicopter();
				// The pilot flies the lent AT-99 without owning it.
				Assert.Equal(HelicopterModelType.At99, mine.Model.Type);
				Assert.Equal(HelicopterModelType.At99, mine.HelicopterModelTypeData.Type);
				Assert.False(ProfileHelicopterHelper.HasHelicopter(HelicopterModelType.At99));
			});
		}

		[Fact]
		public void AGamesResultsArePagedAndADragHeldDownIsNotSnappedBack()
		{
			Isolated.Run(() =>
			{
				// Ten pilots in the final fill more than one page of results.
				string[] pilots = Enumerable.Range(1, 10).Select(i => "Pilot" + i).ToArray();
				var underWay = new { Id = 78, RoundLevel = 3, StatusId = 2, Duration = 5, StartTime = DateTime.UtcNow.AddMinutes(-1), Players = new object[0] };
				int id = AddTournament(null, 3, new[] { FinishedGame(77, 1, pilots), underWay });
				GameRun.StartAtMainMenu();
				Open(id);
				GameRun.ClickNgui(Info + "/Button Tree");
				GameRun.ClickNgui("Tree/Games Grid/Game 77");

				Transform grid = GameObject.Find(GameResult + "/Tournament GameResult Page/Results Grid").transform;
				Assert.Equal("Pilot1", grid.GetChild(0).Find("Label Name").GetComponent<UILabel>().text);
				// The ninth result sits 700 to the right, at the start of the second page, so
				// eight results fit a page and ten make two.
				Assert.Equal(new Vector3(700, 0, 0), grid.GetChild(8).localPosition);
				GuiTournamentPaging paging = GameObject.Find(GameResult + "/Paging").GetComponent<GuiTournamentPaging>();
				Assert.Equal(2, paging.PagesCount);

				Transform page = grid.parent;
				EngineHost.Click(480, 300); // the mouse away from the menu's buttons
				page.localPosition = new Vector3(-30, 0, 0);
				GameRun.Hold(KeyCode.Mouse0, 10);
				Assert.Equal(-27f, page.localPosition.x); // still where it was dragged, but for the release frame

				// Released at -100, the page moves within 120 frames to the second page, whose
				// offset is -700.
				page.localPosition = new Vector3(-100, 0, 0);
				GameRun.Frames(120);
				Assert.Equal(1, paging.CurrentPage);
				Assert.Equal(-700f, page.localPosition.x);

				// A game under way counts down to its end, Duration minutes after its start.
				GameRun.ClickNgui("Tree/Games Grid/Game 78");
				GameRun.Frames(1);
				// The game started a minute ago with a Duration of 5 minutes, so it ends in 4.
				Assert.Equal("Ends in 4 min", GameRun.Label(GameResult + "/Label Start Time"));
			});
		}

		[Fact]
		public void AGamesReplayIsDownloadedUnpackedAndPlayed()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				Open(6);
				GameRun.ClickNgui(Info + "/Button Tree");
				// Game 61's replay cannot be downloaded. Game 62 shows Play only once its replay
				// has been downloaded.
				GameRun.ClickNgui("Tree/Games Grid/Game 61");
				GameRun.ClickNgui(GameResult + "/Button Download");
				Assert.Equal("The replay could not be downloaded.", GameRun.Label(Message + "/Label Text"));
				GameRun.ClickNgui(Message + "/Button Ok");
				GameRun.ClickNgui("Tree/Games Grid/Game 62");
				Assert.Null(GameObject.Find(GameResult + "/Button Play"));

				GameRun.ClickNgui(GameResult + "/Button Download");
				GameRun.ClickNgui(GameResult + "/Button Play");
				// Play loads the replay's map, MexicanGulf.
				FramesWhile(() => Application.loadedLevelName != "MexicanGulf");
				GameRun.Frames(30);

				// Over 4 frames, the helicopter of user 901 moves 20 along x.
				float x = GameObject.Find("Video 901").transform.position.x;
				GameRun.Frames(4);
				Assert.Equal(x + 20, GameObject.Find("Video 901").transform.position.x);
				Assert.Contains(UnityEngine.Object.FindObjectsOfType<GUIText>(), t => t.text == "Bee crashed");
				Assert.Contains(UnityEngine.Object.FindObjectsOfType<ExplosionNew>(), e => e.transform.position == new Vector3(0, 50, 100));

				// 60 more frames end the replay, which leaves the single-player completion page
				// showing.
				GameRun.Frames(60);
				Assert.False(MissionDescriptionVideo.IsVideoPlay);
				Assert.Equal(GuiMenuInGamePauseDialog.SingleplayerComplete, GuiMenuInGamePause.Dialog);

				// Played again, the replay plays from its start; its pause page leads back to the tournaments.
				GameRun.Click("RESTART");
				// RESTART reloads, and the helicopter object appears again when playback begins.
				FramesWhile(() => GameObject.Find("Video 901") == null);
				Assert.True(MissionDescriptionVideo.IsVideoPlay);
				GameRun.Key(KeyCode.Escape);
				GameRun.Frames(1);
				Assert.True(GameRun.Shows("TOURNAMENTS") && !GameRun.Shows("RESTART"), string.Join("\n", GameRun.Screen()));
				GameRun.Click("TOURNAMENTS");
				GameRun.Frames(OnlineRun.LoadFrames);
				Assert.NotNull(GameObject.Find(Info));
			});
		}

		[Fact]
		public void TheReaderSeeksIntoTheLastBlockAndLetsTheFileGoAtTheEnd()
		{
			Isolated.Run(() =>
			{
				// A fresh temporary file with 250 frames, so frames 200 to 249 form the last
				// block.
				string path = Path.Combine(Path.GetTempPath(), "replay-" + Guid.NewGuid().ToString("N") + ".cv");
				File.WriteAllText(path, Replay(250));
				var headerRead = new ManualResetEventSlim();
				Func<VideoFrame, float> x = frame => frame.HelicopterFrameDatas[0].Position.x;

				// The callback gets the frame count once the header is read, and the test waits up
				// to 5 seconds for it.
				VideoFileReader.StartRead(path, count => headerRead.Set());
				Assert.True(headerRead.Wait(5000));
				VideoFrame seeked = null;
				var frameLoaded = new ManualResetEventSlim();
				// Seeking loads the block holding frame 230 and hands that frame to the callback:
				// x = 10 × 230 = 2300.
				VideoFileReader.GoToVideoFrameAtPosition(230, frame => { seeked = frame; frameLoaded.Set(); });
				Assert.True(frameLoaded.Wait(5000));
				Assert.Equal(2300f, x(seeked));

				// The rest of the loaded block is read at once, and 250, past the last frame,
				// gives null.
				for (int position = 231; position < 250; position++)
					Assert.Equal(10f * position, x(VideoFileReader.GetVideoFrameAtPosition(position)));
				Assert.Null(VideoFileReader.GetVideoFrameAtPosition(250));
				// After a short pause the file must open with no sharing, which throws if the
				// reader still holds it.
				Thread.Sleep(200);
				new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
			});
		}
	
		[Fact]
		public void AReplayStoppedWithNoFrameSinceItsLastBlockIsReadWithoutAnEmptyBlock()
		{
			Isolated.Run(() =>
			{
				string path = Path.Combine(Path.GetTempPath(), "replay-" + Guid.NewGuid().ToString("N") + ".cv");
				// Capturing is started and stopped with no frame in between.
				VideoHelper.StartVideoCapturing(path, new VideoHeader { Players = new Dictionary<string, string>() });
				VideoHelper.StopVideoCapturing();
				int frames = -1;
				var headerRead = new ManualResetEventSlim();

				VideoFileReader.StartRead(path, count => { frames = count; headerRead.Set(); });
				Assert.True(headerRead.Wait(5000));
				// The header reports 0 frames.
				Assert.Equal(0, frames);
			});
		}
	
		[Fact]
		public void WinnersPicturesComeFromTheDiskCacheAndExpiredOnesAreFetchedAgain()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				string folder = Path.Combine(Application.persistentDataPath, "Facebook");
				// The first run writes two cached pictures and marks both as checked, with picture
				// 1003 dated 8 days back.
				Directory.CreateDirectory(folder);
				File.WriteAllText(Path.Combine(folder, "1001"), "picture of Ace");
				File.WriteAllText(Path.Combine(folder, "1003"), "picture of Cid");
				File.SetCreationTimeUtc(Path.Combine(folder, "1003"), DateTime.UtcNow.AddDays(-8));
				GameCenterUserFacebookPictureHelper.AddCheckedPicture("1001");
				GameCenterUserFacebookPictureHelper.AddCheckedPicture("1003");
			});
			Isolated.Run(() =>
			{
				GameRun.Start(restart: true);
				// After the restart only 1001 stays in the checked list, because 1003 has expired.
				Assert.Equal("|1001|", ProfileDataLocal.ProfileData.FacebookPictures);
				// A tournament whose final and semifinal both had only Dan and Eve.
				int twoInSemifinal = AddTournament(null, 3, new[] { FinishedGame(81, 2, "Dan", "Eve"), FinishedGame(82, 1, "Dan", "Eve") });
				Open(6);

				string history = Info + "/Info History/";
				// Tournament 6's history shows its three places. Ace's avatar is the cached
				// picture 1001, and Bee has none.
				Assert.Equal(new[] { "Ace", "Bee", "Cid" }, new[] { 1, 2, 3 }.Select(n => GameRun.Label(history + "Label Name " + n)));
				Assert.Equal("User1001", GameObject.Find(history + "Texture Avatar 1").GetComponent<UITexture>().mainTexture.name);
				Assert.Null(GameObject.Find(history + "Texture Avatar 2").GetComponent<UITexture>().mainTexture);
				// Clicking an avatar opens the winner's profile page, and the log records the
				// call.
				GameRun.ClickNgui(history + "Texture Avatar 1");
				Assert.Contains(Debug.LoggedLines, line => line.EndsWith("OpenURL: http://www.facebook.com/1001"));

				// After a semifinal of two there are two winners and no third.
				GameRun.ClickNgui("Tournaments Grid/Tournament " + twoInSemifinal);
				Assert.Equal(new[] { "Dan", "Eve" }, new[] { 1, 2 }.Select(n => GameRun.Label(history + "Label Name " + n)));
			});
		}
	}
}
