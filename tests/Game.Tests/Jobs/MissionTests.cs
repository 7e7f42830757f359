/*
 * Plays the tutorial and the first entry of GuiMenuChooseMission.AllMissions through GameRun, on
 * keyboard and by phone tilt. It checks the lessons shown, the mission results, the money and
 * experience paid, and the analytics log lines. CrashThreeTimes spends all three lives by diving,
 * and ShowsLives finds the lives count among the GameRun.Screen lines; the defence tests share
 * both.
 */
using System.Linq;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Menu;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
	public class MissionTests
	{
		[Fact]
		public void TheTutorialTeachesFlyingThenShootingTheBotAndOffersTheDefenceMission()
		{
			Isolated.Run(() =>
			{
				// Yes accepts the tutorial offer, and 60 frames later the mission must be the
				// tutorial.
				GameRun.Start();
				GameRun.Click("Yes");
				GameRun.Frames(60);
				Assert.IsType<MissionDescriptionTutorial>(PlayerFactory.MissionDescription);

				// Fifty frames on each movement key must pass the movement lesson, after which the
				// bullet lesson shows.
				foreach (KeyCode key in new[] { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D })
				{
					GameRun.Hold(key, 50);
				}
				Assert.True(GameRun.Shows(LocalizationManager.ToLocalizedString(LocalizationKey.LearningBulletEnemy)));

				Helicopter bot = PlayerFactory.HelicoptersInScene.First(helicopter => helicopter.IsAi);
				string rocketLesson = LocalizationManager.ToLocalizedString(LocalizationKey.LearningMissileEnemy);
				// The first condition turns true once the missile lesson shows and the second once
				// it is gone, so bullets and then rockets pass two lessons.
				GameRun.FireAt(bot, 250f, KeyCode.Mouse0, 2, 30, () => !(!GameRun.Shows(rocketLesson)));
				GameRun.FireAt(bot, 250f, KeyCode.Mouse1, 8, 30, () => !(GameRun.Shows(rocketLesson)));
				Assert.True(GameRun.Shows(LocalizationManager.ToLocalizedString(LocalizationKey.LearningAutoAimEnemy)));
				// A lock is sought for up to 150 frames with the bot 250 units ahead, then one
				// homing missile is fired for the last lesson.
				for (int frame = 0; frame < 150 && !AutoAimingManager.IsAimTaken; frame++)
				{
					GameRun.PlaceAhead(bot, 250f);
					GameRun.Frames(1);
				}
				GameRun.Hold(KeyCode.Mouse2, 2);
				GameRun.Frames(60);

				Assert.True(GameRun.Shows(LocalizationManager.ToLocalizedString(LocalizationKey.MissionComplete)));
				Assert.True(MissionHelper.IsMissionCompleted("Tutorial", ComplexityDegree.Easy));
				// NEXT after the tutorial must load the defence mission at Easy with a
				// MainTargetObject in the scene.
				GameRun.Click("NEXT");
				GameRun.Frames(60);
				Assert.IsType<MissionDescriptionDefence>(PlayerFactory.MissionDescription);
				Assert.Equal(ComplexityDegree.Easy, PlayerFactory.MissionDescription.ComplexityDegree);
				Assert.NotNull(Object.FindObjectOfType<MainTargetObject>());
			});
		}

		[Fact]
		public void OnAPhoneTheTutorialsMovementLessonIsPassedByTilting()
		{
			Isolated.Run(() =>
			{
				GameRun.Start("Android");
				EngineHost.Tilt(0f, 0f, -1f);
				GameRun.Click("Yes");
				GameRun.Frames(60);
				GameRun.ClickAt(480, 320);
				Assert.True(GameRun.Shows(LocalizationManager.ToLocalizedString(LocalizationKey.TutorialAccelerometrForward)));

				// Four tilts, two about each of two axes in opposite directions, are held 50
				// frames each and must pass the movement lesson.
				foreach (Vector3 tilt in new[] { new Vector3(0f, -0.3f, -0.95f), new Vector3(0f, 0.3f, -0.95f), new Vector3(-0.3f, 0f, -0.95f), new Vector3(0.3f, 0f, -0.95f) })
				{
					EngineHost.Tilt(tilt.x, tilt.y, tilt.z);
					GameRun.Frames(50);
				}
				Assert.True(GameRun.Shows(LocalizationManager.ToLocalizedString(LocalizationKey.LearningBulletEnemy)));
			});
		}

		[Fact]
		public void TheDefenceMissionIsLostWithTheThirdCrashAndPaysATenth()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// Money is read before the mission; a loss must add 1000.
				long money = Profile.Pilot.Money;
				// As the missions screen (not in this code) starts a mission.
				PlayerFactory.LoadTraining(GuiMenuChooseMission.AllMissions[0]);
				GameRun.Frames(60);
				Helicopter mine = PlayerFactory.GetMineHelicopter();
				Assert.True(ShowsLives(3));

				GameRun.Key(KeyCode.Escape);
				// Escape pauses with RESTART on offer, and RESUME must unpause the game before the
				// crashes.
				Assert.True(GameRun.Shows("RESTART"));
				GameRun.Click("RESUME");
				Assert.False(GameContent.Instance.IsPaused);

				CrashThreeTimes(mine);

				Assert.True(GameRun.Shows(LocalizationManager.ToLocalizedString(LocalizationKey.MissionFailed)));
				Assert.Equal(money + 1000, Profile.Pilot.Money);
				Assert.False(MissionHelper.IsMissionCompleted("Defence", ComplexityDegree.Easy));
				// The base's health must be below 400000, the figure the win test's bonus formula
				// also uses.
				Assert.True(Object.FindObjectOfType<MainTargetObject>().Health < 400000f, "the attacker hit the base");
				Assert.False(GameRun.Shows("NEXT"));
				// RESTART must give three lives again.
				GameRun.Click("RESTART");
				GameRun.Frames(60);
				Assert.True(ShowsLives(3));

				// The run after RESTART gives one result: one "failed" event for each run.
				CrashThreeTimes(PlayerFactory.GetMineHelicopter());
				Assert.True(GameRun.Shows(LocalizationManager.ToLocalizedString(LocalizationKey.MissionFailed)));
				// Each run logs one failed event, so the two runs must give exactly 2 matching
				// lines.
				Assert.Equal(2, Debug.LoggedLines.Count(line => line.StartsWith("Log: Analytics event: Mission / mstart_1Defence_Easy / failed")));
			});
		}

		[Fact]
		public void TheDefenceMissionIsWonByShootingDownTheAttackerAndPaysTheBonuses()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				long money = Profile.Pilot.Money;
				PlayerFactory.LoadTraining(GuiMenuChooseMission.AllMissions[0]);
				GameRun.Frames(60);
				Helicopter attacker = PlayerFactory.HelicoptersInScene.Single(helicopter => helicopter.IsAi);
				Assert.Equal(Team.Team2, attacker.PlayerTeam);

				// Rockets first and then bullets are fired until the attacker's hit points are at
				// most 0.1.
				GameRun.FireAt(attacker, 250f, KeyCode.Mouse1, 10, 30, () => attacker.HelicopterInfo.HitPoints <= 0.1f);
				GameRun.FireAt(attacker, 250f, KeyCode.Mouse0, 10, 60, () => attacker.HelicopterInfo.HitPoints <= 0.1f);
				string complete = LocalizationManager.ToLocalizedString(LocalizationKey.MissionComplete);
				// Waits at most 900 frames for the complete message.
				for (int frame = 0; frame < 900 && !GameRun.Shows(complete); frame++)
				{
					GameRun.Frames(1);
				}

				Assert.True(GameRun.Shows(complete));
				// The base bonus is 3500 scaled by the base's remaining health out of 400000 and
				// truncated; for 200000 health it is 1750.
				int baseBonus = (int)(3500 * Object.FindObjectOfType<MainTargetObject>().Health / 400000f);
				Assert.True(GameRun.Shows(LocalizationManager.ToLocalizedString(LocalizationKey.MissionDefenceBonus1) + ": +" + baseBonus));
				Assert.True(GameRun.Shows(LocalizationManager.ToLocalizedString(LocalizationKey.MissionDefenceBonus2) + ": +1500"));
				// Money must grow by 10000 plus both bonuses, and experience must be exactly
				// 10000.
				Assert.Equal(money + 10000 + baseBonus + 1500, Profile.Pilot.Money);
				Assert.Equal(10000, Profile.Pilot.Experience);
				Assert.True(MissionHelper.IsMissionCompleted("Defence", ComplexityDegree.Easy));
			});
		}

		/// <summary>
		/// Dives into the water three times, each time waiting for the helicopter to come back at the
		/// mission's own point.
		/// </summary>
		private static void CrashThreeTimes(Helicopter mine)
		{
			// Counts lives down from 3; after each dive the HUD must show one fewer.
			for (int life = 3; life > 0; life--)
			{
				// Holds LeftShift in steps of 10 frames, at most 40 times, until the model is
				// hidden.
				for (int descent = 0; descent < 40 && mine.Model.Visible; descent++)
				{
					GameRun.Hold(KeyCode.LeftShift, 10);
				}
				Assert.True(ShowsLives(life - 1));
				for (int frame = 0; frame < 400 && !mine.IsActive; frame++)
				{
					GameRun.Frames(1);
				}
				// Only the first two crashes are checked for a respawn within 5 units of (0, 100,
				// 0); no respawn is checked after the third.
				if (life > 1)
				{
					Assert.True(Vector3.Distance(new Vector3(0, 100, 0), mine.Transform.position) < 5f, "respawned at " + mine.Transform.position);
				}
			}
			// Forty more frames pass before the callers look for the MissionFailed text.
			GameRun.Frames(40);
		}

		/// <summary>
		/// The lives left, shown at the top of the HUD.
		/// </summary>
		private static bool ShowsLives(int lives)
		{
			// A matching line starts with "guitext [", has "36" as its second comma-separated
			// field, and ends with "] " and the count. For example, "guitext [a,36,b] 2" matches
			// 2.
			return GameRun.Screen().Any(line => line.StartsWith("guitext [") && line.Split(',')[1] == "36" && line.EndsWith("] " + lives));
		}
	}
}
