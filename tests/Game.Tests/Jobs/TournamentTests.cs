using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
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
		internal const string Info = "Tournament View Info";
		private const string GameResult = "Tournament View Game Result";

		/// <summary>
		/// A tournament open for registration (status 1) in two hours, with two players, an entry fee
		/// of 5 gold and the given extra requirements.
		/// </summary>
		internal static int AddTournament(object requirements = null, int statusId = 1, object games = null)
		{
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
			JObject rules = JObject.FromObject(requirements ?? new object());
			rules["Price"] = 5;
			tournament["Requirements"] = rules;
			return GameServerStandIn.AddTournament(tournament.ToString());
		}

		/// <summary>
		/// A played game of the round (1 the final) with its players (user ids 901, 902, ...) and
		/// their results in that order of places.
		/// </summary>
		private static object FinishedGame(int id, int roundLevel, params string[] pilots)
		{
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
				frame.HelicopterFrameDatas.Add(new HelicopterFrameData { UserId = 5, HelicopterModel = HelicopterModelType.Md500, Position = new Vector3(10 * i, 50, 0), Rotation = Quaternion.identity, Visible = true });
				if (i == 10)
					frame.FrameExplosions.Add(new ExplosionFrameData { ExplosionType = ExplosionType.HelicopterExplosion, Position = new Vector3(1, 2, 3) });
				if (i == 12)
					frame.FrameMessages.Add(new MessageFrameData { MessageType = GuiMessageType.UserCrashed, MessageParams = new[] { "Ace" } });
				block.Add(frame);
				if (block.Count == VideoHelper.FramesInBlock || i == frameCount - 1)
				{
					text.Append(JsonUtils.SerializeToJson(block) + Environment.NewLine);
					block.Clear();
				}
			}
			return text.ToString();
		}

		/// <summary>
		/// An active tournament with these rules in which the pilot (user 903 on the server) plays
		/// game 5, a semi-final of one minute against Ace starting in the given seconds, played from
		/// its tree.
		/// </summary>
		private static void PlayOwnGame(object requirements, int startsInSeconds)
		{
			Profile.UserId = 903;
			var pilot = new { UserId = Profile.UserId, Id = 3, PilotName = Profile.Pilot.Name };
			var game = new { Id = 5, RoundLevel = 2, StatusId = 1, Duration = 1, RoomName = "Spring Cup 5", StartTime = DateTime.UtcNow.AddSeconds(startsInSeconds), Players = new object[] { new { UserId = 901, Id = 1, PilotName = "Ace" }, pilot } };
			JObject tournament = JObject.Parse(GameServerStandIn.GetTournamentJson(AddTournament(requirements, 2, new[] { game })));
			((JArray)tournament["Players"]).Add(JObject.FromObject(pilot));
			GameServerStandIn.AddTournament(tournament.ToString());
			GameRun.Click("Tournaments");
			GameRun.ClickNgui(Info + "/Button Tree");
			GameRun.ClickNgui("Tree/Games Grid/Game 5");
			GameRun.Frames(OnlineRun.LoadFrames);
		}

		[Fact]
		public void TheTournamentsButtonShowsTheTournamentAndJoiningTakesTheEntryFee()
		{
			Isolated.Run(() =>
			{
				int id = AddTournament();
				GameRun.StartAtMainMenu();
				GameRun.Click("Tournaments");

				Assert.Equal("Spring Cup", GameRun.Label(Info + "/Label Name"));
				Assert.Equal("Six pilots, one winner", GameRun.Label(Info + "/Label Description"));
				Assert.StartsWith("Starts: ", GameRun.Label(Info + "/Info Default/Label Time"));
				Assert.Equal("2", GameRun.Label(Info + "/Button Players/Label"));
				Assert.Equal("15 Gold!", GameRun.Label(Info + "/Info Default/Label Prize"));
				Assert.Equal("[F0F0F0]Entry fee: 5 Gold\n", GameRun.Label(Info + "/Label Requirements List"));
				Assert.Null(GameObject.Find(Info + "/Registered"));
				GameRun.ClickNgui(Info + "/Button Players");
				Assert.Equal("1. Ace\n2. Bee", GameRun.Label("Players/Label Players"));

				GameRun.ClickNgui("Button Register");

				Assert.Equal(15, Profile.Pilot.Gold);
				Assert.Contains("\"UserId\": " + Profile.UserId, GameServerStandIn.GetTournamentJson(id));
				Assert.NotNull(GameObject.Find(Info + "/Registered"));
				Assert.Null(GameObject.Find("Button Register"));
			});
		}
	
		[Fact]
		public void WithoutEnoughGoldJoiningOffersToTopUpAndTakesNothing()
		{
			Isolated.Run(() =>
			{
				GameServerStandIn.SetOption("Prices", "300,100,1,2,10");
				int id = AddTournament();
				GameRun.StartAtMainMenu("IPhonePlayer");
				Profile.Pilot.Gold = 2;
				GameRun.Click("Tournaments");

				GameRun.ClickNgui("Button Register");
				Assert.Equal("You need 3 more Gold. Do you want to top up?", GuiTournamentMessage.Instance.Text);
				GuiTournamentMessage.Instance.Answer(true);
				GameRun.Frames(30);

				Assert.Equal(2, Profile.Pilot.Gold);
				Assert.DoesNotContain("\"UserId\": " + Profile.UserId, GameServerStandIn.GetTournamentJson(id));
				Assert.Null(GameObject.Find(Info));
				Assert.True(CommonGameObject.Instance.NeedToShowTournamentMenuOnAwake);
			});
		}

		[Fact]
		public void ARequiredHelicopterTheRankAllowsIsBoughtForGameMoney()
		{
			Isolated.Run(() =>
			{
				AddTournament(new { HelicopterModelType = (int)HelicopterModelType.Uh1 });
				GameRun.StartAtMainMenu();
				Profile.Pilot.Money = 100000;
				GameRun.Click("Tournaments");
				Assert.Equal("[FF1313]Helicopter: Uh1\n[F0F0F0]Entry fee: 5 Gold\n", GameRun.Label(Info + "/Label Requirements List"));
				Assert.Null(GameObject.Find("Button Register"));

				GameRun.ClickNgui(Info + "/Button Buy Helicopter");
				GuiTournamentMessage.Instance.Answer(true);
				GameRun.Frames(2);

				Assert.True(ProfileHelicopterHelper.HasHelicopter(HelicopterModelType.Uh1));
				Assert.Equal(40000, Profile.Pilot.Money);
				Assert.Null(GameObject.Find(Info + "/Button Buy Helicopter"));
			});
		}

		[Fact]
		public void ATestDriveTournamentLendsItsHelicopterSoThePilotMayJoinWithoutOwningIt()
		{
			Isolated.Run(() =>
			{
				int id = AddTournament(new { HelicopterModelType = (int)HelicopterModelType.At99, IsHelicopterTestDrive = true });
				GameRun.StartAtMainMenu();
				GameRun.Click("Tournaments");

				Assert.Null(GameObject.Find(Info + "/Info Default"));
				Assert.Equal("heli at99", GameObject.Find(Info + "/Info Test Drive/Sprite Helicopter").GetComponent<UISprite>().spriteName);
				Assert.Equal("[F0F0F0]Entry fee: 5 Gold\n", GameRun.Label(Info + "/Label Requirements List"));

				GameRun.ClickNgui("Button Register");
				Assert.False(ProfileHelicopterHelper.HasHelicopter(HelicopterModelType.At99));
				Assert.Contains("\"UserId\": " + Profile.UserId, GameServerStandIn.GetTournamentJson(id));
			});
		}
	
		[Fact]
		public void ATestDriveTournamentsGameIsFlownInTheRequiredHelicopterWithoutOwningIt()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				PlayOwnGame(new { HelicopterModelType = (int)HelicopterModelType.At99, IsHelicopterTestDrive = true }, -5);

				Helicopter mine = PlayerFactory.GetMineHelicopter();
				Assert.Equal(HelicopterModelType.At99, mine.Model.Type);
				Assert.Equal(HelicopterModelType.At99, mine.HelicopterModelTypeData.Type);
				Assert.False(ProfileHelicopterHelper.HasHelicopter(HelicopterModelType.At99));
				Assert.Equal(5, GameContent.Instance.PlayersRating.Tournament.Id);
			});
		}

		[Fact]
		public void ThePilotsGameWaitsForItsStartCountingDownThenTheRoundStarts()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				PlayOwnGame(null, 20);

				Assert.Equal(GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound, GuiMenuInGamePause.Dialog);
				Func<int> seconds = () => int.Parse(GUI.LastPass.Select(record => record.Text ?? "").First(text => text.StartsWith("The next round starts in ")).Split(' ')[5]);
				int first = seconds();
				GameRun.Frames(90);
				Assert.Equal(first - 3, seconds());
				Assert.Null(GameContent.Instance.PlayersRating);

				GameRun.Frames(first * 30);
				Assert.Equal(GuiMenuInGamePauseDialog.MultiplayerPauseStatistics, GuiMenuInGamePause.Dialog);
				Assert.False(GameContent.Instance.GuiObject.activeSelf);
				Assert.True(GameContent.Instance.PlayersRating.IsTournament);
				Assert.Equal(Profile.UserId, PlayerFactory.GetMineHelicopter().UserOrderNamber);
			});
		}

		[Fact]
		public void AGamesResultsArePagedAndADragHeldDownIsNotSnappedBack()
		{
			Isolated.Run(() =>
			{
				string[] pilots = Enumerable.Range(1, 10).Select(i => "Pilot" + i).ToArray();
				AddTournament(null, 3, new[] { FinishedGame(77, 1, pilots) });
				GameRun.StartAtMainMenu();
				GameRun.Click("Tournaments");
				GameRun.ClickNgui(Info + "/Button Tree");
				GameRun.ClickNgui("Tree/Games Grid/Game 77");

				Transform grid = GameObject.Find(GameResult + "/Tournament GameResult Page/Results Grid").transform;
				Assert.Equal("Pilot1", grid.GetChild(0).Find("Label Name").GetComponent<UILabel>().text);
				Assert.Equal(new Vector3(700, 0, 0), grid.GetChild(8).localPosition);
				GuiTournamentPaging paging = GameObject.Find(GameResult + "/Paging").GetComponent<GuiTournamentPaging>();
				Assert.Equal(2, paging.PagesCount);

				Transform page = grid.parent;
				EngineHost.Click(480, 300); // the mouse away from the menu's buttons
				page.localPosition = new Vector3(-30, 0, 0);
				GameRun.Hold(KeyCode.Mouse0, 10);
				Assert.Equal(-27f, page.localPosition.x); // still where it was dragged, but for the release frame

				page.localPosition = new Vector3(-100, 0, 0);
				GameRun.Frames(120);
				Assert.Equal(1, paging.CurrentPage);
				Assert.Equal(-700f, page.localPosition.x);
			});
		}

		[Fact]
		public void AGamesReplayIsDownloadedUnpackedAndPlayed()
		{
			Isolated.Run(() =>
			{
				var zip = new MemoryStream();
				using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
				using (var writer = new StreamWriter(archive.CreateEntry("77.cv").Open()))
					writer.Write(Replay(30));
				GameServerStandIn.AddGameVideo(77, zip.ToArray());
				AddTournament(null, 3, new[] { FinishedGame(77, 1, "Ace") });
				GameRun.StartAtMainMenu();
				GameRun.Click("Tournaments");
				GameRun.ClickNgui(Info + "/Button Tree");
				GameRun.ClickNgui("Tree/Games Grid/Game 77");
				Assert.Null(GameObject.Find(GameResult + "/Button Play"));

				GameRun.ClickNgui(GameResult + "/Button Download");
				GameRun.ClickNgui(GameResult + "/Button Play");
				for (int i = 0; i < 100 && Application.loadedLevelName != "MexicanGulf"; i++)
				{
					Thread.Sleep(10);
					GameRun.Frames(1);
				}
				GameRun.Frames(30);

				float x = GameObject.Find("Video 5").transform.position.x;
				GameRun.Frames(4);
				Assert.Equal(x + 20, GameObject.Find("Video 5").transform.position.x);
				Assert.Contains(UnityEngine.Object.FindObjectsOfType<GUIText>(), t => t.text == "Ace crashed");
				Assert.Contains(UnityEngine.Object.FindObjectsOfType<ExplosionNew>(), e => e.transform.position == new Vector3(1, 2, 3));

				GameRun.Frames(60);
				Assert.False(MissionDescriptionVideo.IsVideoPlay);
				Assert.Equal(GuiMenuInGamePauseDialog.SingleplayerComplete, GuiMenuInGamePause.Dialog);
			});
		}

		[Fact]
		public void TheReaderSeeksIntoTheLastBlockAndLetsTheFileGoAtTheEnd()
		{
			Isolated.Run(() =>
			{
				string path = Path.Combine(Path.GetTempPath(), "replay-" + Guid.NewGuid().ToString("N") + ".cv");
				File.WriteAllText(path, Replay(250));
				var headerRead = new ManualResetEventSlim();
				Func<VideoFrame, float> x = frame => frame.HelicopterFrameDatas[0].Position.x;

				VideoFileReader.StartRead(path, count => headerRead.Set());
				Assert.True(headerRead.Wait(5000));
				VideoFrame seeked = null;
				var frameLoaded = new ManualResetEventSlim();
				VideoFileReader.GoToVideoFrameAtPosition(230, frame => { seeked = frame; frameLoaded.Set(); });
				Assert.True(frameLoaded.Wait(5000));
				Assert.Equal(2300f, x(seeked));

				for (int position = 231; position < 250; position++)
					Assert.Equal(10f * position, x(VideoFileReader.GetVideoFrameAtPosition(position)));
				Assert.Null(VideoFileReader.GetVideoFrameAtPosition(250));
				Thread.Sleep(200);
				new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
			});
		}
	
		[Fact]
		public void WinnersPicturesComeFromTheDiskCacheAndExpiredOnesAreFetchedAgain()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				string folder = Path.Combine(Application.persistentDataPath, "Facebook");
				Directory.CreateDirectory(folder);
				File.WriteAllText(Path.Combine(folder, "1001"), "picture of Ace");
				File.WriteAllText(Path.Combine(folder, "1003"), "picture of Cid");
				File.SetCreationTimeUtc(Path.Combine(folder, "1003"), DateTime.UtcNow.AddDays(-8));
				GameCenterUserFacebookPictureHelper.AddCheckedPicture("1001");
				GameCenterUserFacebookPictureHelper.AddCheckedPicture("1003");
			});
			Isolated.Run(() =>
			{
				GameServerStandIn.AddUser("{\"Name\":\"Ace\",\"UserId\":901,\"FBUserId\":\"1001\"}");
				GameServerStandIn.AddUser("{\"Name\":\"Bee\",\"UserId\":902}");
				AddTournament(null, 3, new[] { FinishedGame(71, 1, "Ace", "Bee"), FinishedGame(72, 2, "Ace", "Bee", "Cid") });
				GameRun.Start(restart: true);
				Assert.Equal("|1001|", ProfileDataLocal.ProfileData.FacebookPictures);
				GameRun.Click("Tournaments");

				string history = Info + "/Info History/";
				Assert.Equal(new[] { "Ace", "Bee", "Cid" }, new[] { 1, 2, 3 }.Select(n => GameRun.Label(history + "Label Name " + n)));
				Assert.Equal("User1001", GameObject.Find(history + "Texture Avatar 1").GetComponent<UITexture>().mainTexture.name);
				Assert.Null(GameObject.Find(history + "Texture Avatar 2").GetComponent<UITexture>().mainTexture);
			});
		}
	}
}
