/*
 * Drives whole free-flight rounds through GameRun and checks the results with xUnit. Each test
 * runs its body in Isolated.Run and starts a flight. It then feeds keys, mouse, tilt or direct
 * calls frame by frame and asserts on the helicopters, the armory counts, the profile and the text
 * lines GameRun.Screen returns. Several tests first put the first AI helicopter into
 * HelicopterBotState.Wait so it stays where GameRun.PlaceAhead or GameRun.FireAt puts it. Each
 * loop that waits for an event is capped by a frame count, so an event that never comes ends in a
 * failed assert rather than an endless loop.
 */
using System;
using System.Linq;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.World.Projectile;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
	/// <summary>
	/// Holds no fields, so each test depends only on what its own Isolated.Run sets up.
	/// </summary>
	public class FlightTests
	{
		[Fact]
		public void FreeFlightFliesThePilotsHelicopterAgainstABotAndPausesToTheMenu()
		{
			// The whole round runs in one Isolated.Run, so each step starts from the state the
			// step before left: flying, the pause menu, the main menu and a second flight.
			Isolated.Run(() =>
			{
				GameRun.StartFreeFlight();

				// The loaded scene's name must match the level chosen in Options. The player's
				// helicopter must carry the pilot's model, skin and sticker from Profile.
				Assert.Equal(Options.SelectedLevel.ToString(), Application.loadedLevelName);
				Helicopter mine = PlayerFactory.GetMineHelicopter();
				Assert.Equal(Profile.Pilot.HelicopterModelType, mine.Model.Type);
				Assert.Equal(Profile.Pilot.Helicopter.SelectedSkin, mine.Model.Skin);
				Assert.Equal(Profile.Pilot.Helicopter.StickerId, mine.StickerId);
				// At least one AI helicopter must be in the scene, and one screen line must end in
				// "ggui crosshair".
				Assert.Contains(PlayerFactory.HelicoptersInScene, helicopter => helicopter.IsAi);
				Assert.Contains(GameRun.Screen(), line => line.EndsWith("ggui crosshair"));

				// Position and yaw are read before flying, so the asserts below can show both more
				// than 10 units of travel and a turn.
				Vector3 start = mine.Transform.position;
				float heading = mine.Transform.rotation.eulerAngles.y;
				GameRun.Hold(KeyCode.W, 30);
				GameRun.Hold(KeyCode.D, 30);
				Assert.True(Vector3.Distance(start, mine.Transform.position) > 10f);
				Assert.NotEqual(heading, mine.Transform.rotation.eulerAngles.y);
				// OutWorld must be false after the W and D holds, so those 60 frames must leave
				// the helicopter inside the play area.
				Assert.False(GameContent.OutWorld(mine.Transform.position));
				// Every ten seconds flown count as today's flight time.
				GameRun.Frames(270);
				// The flight-seconds value is passed as the failure message, so a short count
				// shows how far it got.
				Assert.True(Profile.Pilot.TodayFlightSeconds >= 10, Profile.Pilot.TodayFlightSeconds.ToString());

				// Escape pauses the game and RESUME shows that the pause menu is up. The 60 frames
				// after MAIN MENU come before the scene name is checked.
				GameRun.Key(KeyCode.Escape);
				Assert.True(GameRun.Shows("RESUME"));
				GameRun.Click("MAIN MENU");
				GameRun.Frames(60);
				Assert.Equal("Menu", Application.loadedLevelName);

				// Flying again, the loading screen shows one hint, not the last flight's as well.
				GameRun.Click("Play");
				GameRun.Click("Local");
				// Enumerable.Range(1, 47) yields 1 to 47, and each number is parsed into the key
				// named Hint1 to Hint47. The description must equal one localized hint exactly, so
				// two hints run together would fail the check.
				Assert.Contains(GuiMenuLoadingLevel.Description, Enumerable.Range(1, 47).Select(number =>
					LocalizationManager.ToLocalizedString((LocalizationKey)Enum.Parse(typeof(LocalizationKey), "Hint" + number))));

				// When the round's clock runs out, its result is shown.
				GameRun.Frames(60);
				// One second of time left plus 60 frames lets the round's clock run out; PLAY on
				// screen is the sign checked for the result.
				GameContent.Instance.PlayersRating.SetLeftTime(1f);
				GameRun.Frames(60);
				Assert.True(GameRun.Shows("PLAY"));
			});
		}

		[Fact]
		public void OnAPhoneFreeFlightSteersByTiltAndPausesInTheBackground()
		{
			Isolated.Run(() =>
			{
				// Passes IPhonePlayer to StartFreeFlight, so this round takes its input from tilt
				// and touches.
				GameRun.StartFreeFlight("IPhonePlayer");
				EngineHost.Tilt(0f, 0f, -1f);
				GameRun.ClickAt(480, 320);
				Helicopter mine = PlayerFactory.GetMineHelicopter();

				Vector3 start = mine.Transform.position;
				float heading = mine.Transform.rotation.eulerAngles.y;
				// Two tilts of 30 frames each, one about each of two axes, must together move the
				// helicopter more than 10 units and change its yaw.
				EngineHost.Tilt(0f, -0.4f, -0.9f);
				GameRun.Frames(30);
				EngineHost.Tilt(0.4f, 0f, -0.9f);
				GameRun.Frames(30);
				Assert.True(Vector3.Distance(start, mine.Transform.position) > 10f);
				Assert.NotEqual(heading, mine.Transform.rotation.eulerAngles.y);

				// A finger held on the HUD's up button climbs.
				float height = mine.Transform.position.y;
				// The drag starts and ends at the same point over 30 frames, and the height must
				// rise by more than 10 units.
				EngineHost.Drag(60, 460, 60, 460, 30);
				Assert.True(mine.Transform.position.y > height + 10f);

				// Sending the app to the background must bring up the pause menu, seen by its
				// RESUME button.
				EngineHost.Background();
				Assert.True(GameRun.Shows("RESUME"));
			});
		}

		[Fact]
		public void TheFireKeysSpendTheArmoryOnProjectilesThatFlyAndExpire()
		{
			Isolated.Run(() =>
			{
				GameRun.StartFreeFlight();
				Helicopter mine = PlayerFactory.GetMineHelicopter();
				// The cast takes the first AI helicopter in the scene as a HelicopterAI, and Wait
				// keeps it in place for the checks.
				HelicopterAI bot = (HelicopterAI)PlayerFactory.HelicoptersInScene.First(helicopter => helicopter.IsAi);
				bot.SetBotState(HelicopterBotState.Wait);
				// info is read again after each step, while bullets and rockets keep the counts
				// from before firing.
				var info = mine.HelicopterInfo;
				int bullets = info.Bullets;
				int rockets = info.Rockets;

				GameRun.Hold(KeyCode.Mouse0, 10);
				GameRun.Hold(KeyCode.Mouse1, 10);
				// Ten frames on each fire button must spend 4 to 6 bullets and 2 to 3 rockets. The
				// ranges leave room for one shot more or less.
				Assert.InRange(info.Bullets, bullets - 6, bullets - 4);
				Assert.InRange(info.Rockets, rockets - 3, rockets - 2);
				// An enabled projectile with the player's PlayerId must exist right after firing,
				// and none may be left after 100 more frames; that is how expiry is checked.
				Assert.Contains(UnityEngine.Object.FindObjectsOfType<ProjectileBase>(), projectile => projectile.enabled && projectile.PlayerId == mine.UserOrderNamber);
				GameRun.Frames(100);
				Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<ProjectileBase>(), projectile => projectile.enabled && projectile.PlayerId == mine.UserOrderNamber);

				// The homing missile fires once the lock is taken on the bot in sight.
				for (int frame = 0; frame < 150 && !AutoAimingManager.IsAimTaken; frame++)
				{
					// The bot is put 300 units ahead again each frame, for at most 150 frames,
					// until AutoAimingManager reports a lock.
					GameRun.PlaceAhead(bot, 300f);
					GameRun.Frames(1);
				}
				Assert.True(AutoAimingManager.IsAimTaken);
				// Two frames on the middle button must spend exactly one homing missile.
				int missiles = info.AutoAimingRockets;
				GameRun.Hold(KeyCode.Mouse2, 2);
				Assert.Equal(missiles - 1, info.AutoAimingRockets);

				// A nuclear launch holds the homing missiles back for 120 s, counted also once another
				// missile is chosen.
				ArmoryManager.AddBonus(ArmoryItem.MissileNuclear, 1);
				// After the nuclear missile is chosen, the loop cannot stop before frame 61 even
				// if a lock is already held. It stops at the first lock after that, or after 300
				// frames.
				ArmoryManager.SelectItem(ArmoryItem.MissileNuclear, ArmoryItemType.Missile);
				for (int frame = 0; frame < 300 && !(frame > 60 && AutoAimingManager.IsAimTaken); frame++)
				{
					GameRun.PlaceAhead(bot, 300f);
					GameRun.Frames(1);
				}
				GameRun.Hold(KeyCode.Mouse2, 2);
				// Just after the launch the counter must be between 119.9 and 120. Thirty frames
				// later, with the default missile chosen, it must be between 118.9 and 119, so the
				// countdown keeps going after the switch.
				Assert.InRange(mine.nucleareRocketTime, 119.9f, 120f);
				ArmoryManager.SelectItem(ArmoryItem.MissileDefault, ArmoryItemType.Missile);
				GameRun.Frames(30);
				Assert.InRange(mine.nucleareRocketTime, 118.9f, 119f);

				// The shield: R raises it from the one bought.
				ArmoryManager.AddBonus(ArmoryItem.ActiveShield, 1);
				// R uses the selected active: the shield rises to PowerShieldMaxCount, and using
				// the single shield added leaves 0 actives.
				ArmoryManager.SelectItem(ArmoryItem.ActiveShield, ArmoryItemType.Active);
				GameRun.Key(KeyCode.R);
				Assert.Equal(info.PowerShieldMaxCount.Value, info.ShieldHitPoints);
				Assert.Equal(0, info.Actives);

				// Decoys need a full energy bar (20 s), which F then spends.
				GameRun.Frames(600);
				// The 600-frame wait fills the energy bar before F. IRCMManager must then report a
				// decoy for the player's id, and Energy must be 0 to one decimal place.
				GameRun.Key(KeyCode.F);
				Vector3 decoy;
				Assert.True(IRCMManager.TryGetDecoyPosition(mine.UserOrderNamber, out decoy));
				Assert.Equal(0f, info.Energy, 1);

				// The decoy active's cooldown (0.5 s) is counted once a frame, whatever the number of helicopters.
				ArmoryManager.AddBonus(ArmoryItem.ActiveIRCM, 3);
				ArmoryManager.SelectItem(ArmoryItem.ActiveIRCM, ArmoryItemType.Active);
				// Three IRCM actives are added, and ten frames of R must spend only one of them,
				// leaving 2.
				GameRun.Hold(KeyCode.R, 10);
				Assert.Equal(2, info.Actives);

				// Fire bullets come from their own prefab, the one of their pool.
				ArmoryManager.AddBonus(ArmoryItem.GunFire, 50);
				ArmoryManager.SelectItem(ArmoryItem.GunFire, ArmoryItemType.Gun);
				GameRun.Hold(KeyCode.Mouse0, 2);
				// Unity names each instantiated copy after its prefab with "(Clone)" appended, so
				// the name shows which prefab the fire bullet came from.
				Assert.Contains(UnityEngine.Object.FindObjectsOfType<ProjectileBase>(), projectile => projectile.name == "BulletRed(Clone)");
			});
		}

		[Fact]
		public void AHitDamagesTheBotAndAKillIsCountedExplodesAndRespawns()
		{
			Isolated.Run(() =>
			{
				GameRun.StartFreeFlight();
				Helicopter mine = PlayerFactory.GetMineHelicopter();
				HelicopterAI bot = (HelicopterAI)PlayerFactory.HelicoptersInScene.First(helicopter => helicopter.IsAi);
				bot.SetBotState(HelicopterBotState.Wait);
				// The full value is kept for the damage sum and for the later check that the
				// respawned bot is whole again.
				float fullHitPoints = bot.HelicopterInfo.HitPoints;

				// The condition passed last turns true once the profile counts any bullet hit.
				GameRun.FireAt(bot, 250f, KeyCode.Mouse0, 2, 30, () => !(Profile.Pilot.BulletHitCount == 0));
				// Damage must be exact. For example, 1000 hit points, 3 hits and 20 damage per
				// bullet must leave 940.
				Assert.Equal(fullHitPoints - Profile.Pilot.BulletHitCount * mine.HelicopterInfo.BulletDamage, bot.HelicopterInfo.HitPoints);

				// Setting 1 hit point makes the next bullet kill; this condition turns true once
				// hit points are no longer above 0.
				bot.HelicopterInfo.HitPoints = 1f;
				GameRun.FireAt(bot, 250f, KeyCode.Mouse0, 2, 30, () => !(bot.HelicopterInfo.HitPoints > 0f));
				Team winner;
				// The player's row must come first in the rating table with one hit. The bot's row
				// must show one death, and the profile must count one singleplayer frag.
				var table = GameContent.Instance.PlayersRating.GetRatingTable(out winner);
				Assert.Equal(mine.UserOrderNamber, table[0].Key);
				Assert.Equal(1, table[0].Value.HitCount);
				Assert.Equal(1, table.First(row => row.Key == bot.UserOrderNamber).Value.DeathCount);
				Assert.Equal(1, Profile.Pilot.Helicopter.FragsInSingleplayer);

				// It falls into the water and explodes; the explosion's wave is credited to its player.
				for (int frame = 0; frame < 150 && bot.Model.Visible; frame++)
				{
					// Steps at most 150 frames, stopping once the bot's model is hidden.
					GameRun.Frames(1);
				}
				Assert.False(bot.Model.Visible);
				Assert.Contains(UnityEngine.Object.FindObjectsOfType<ExplosionNew>(), explosion => explosion.PlayerId == bot.UserOrderNamber);
				// After 300 more frames the bot must be active again with its full hit points.
				GameRun.Frames(300);
				Assert.True(bot.IsActive);
				Assert.Equal(fullHitPoints, bot.HelicopterInfo.HitPoints);
			});
		}

		[Fact]
		public void AMissilesArmoryItemActsOnTheHelicopterItHits()
		{
			Isolated.Run(() =>
			{
				GameRun.StartFreeFlight();
				Helicopter mine = PlayerFactory.GetMineHelicopter();
				HelicopterAI bot = (HelicopterAI)PlayerFactory.HelicoptersInScene.First(helicopter => helicopter.IsAi);
				bot.SetBotState(HelicopterBotState.Wait);
				var info = mine.HelicopterInfo;

				// Frost covers the player's screen, then melts.
				mine.Hit(bot.UserOrderNamber, 1, (int)ArmoryItem.MissileFrost, ProjectileType.RocketWithAutoAiming);
				// One frame after the frost hit, a screen line must end in " frost"; after 100
				// more frames none may.
				GameRun.Frames(1);
				Assert.Contains(GameRun.Screen(), line => line.EndsWith(" frost"));
				GameRun.Frames(100);
				Assert.DoesNotContain(GameRun.Screen(), line => line.EndsWith(" frost"));

				// A nuclear missile takes the shield down.
				info.ShieldHitPoints = 50f;
				// The shield is given 50 points first, so the nuclear hit has something to take
				// down to 0.
				mine.Hit(bot.UserOrderNamber, 1, (int)ArmoryItem.MissileNuclear, ProjectileType.RocketWithAutoAiming);
				Assert.Equal(0f, info.ShieldHitPoints);

				// Stunned, the helicopter sinks and cannot fire until the stun wears off.
				float height = mine.Transform.position.y;
				int bullets = info.Bullets;
				// After the stun hit, ten frames of fire must spend no bullets while the
				// helicopter loses height.
				mine.Hit(bot.UserOrderNamber, 1, (int)ArmoryItem.MissileStun, ProjectileType.RocketWithAutoAiming);
				GameRun.Hold(KeyCode.Mouse0, 10);
				Assert.Equal(bullets, info.Bullets);
				Assert.True(mine.Transform.position.y < height);
				// The wait is 30 frames times the item's time modifier. After it, firing must
				// spend bullets again.
				GameRun.Frames(30 * ArmoryManager.GetTimeModifier(ArmoryItem.MissileStun));
				GameRun.Hold(KeyCode.Mouse0, 10);
				Assert.True(info.Bullets < bullets);
			});
		}

		[Fact]
		public void ProjectilesDestroyAnOpponentsMissionObjectAndSetOffBarrels()
		{
			Isolated.Run(() =>
			{
				GameRun.StartFreeFlight();
				Helicopter mine = PlayerFactory.GetMineHelicopter();
				((HelicopterAI)PlayerFactory.HelicoptersInScene.First(helicopter => helicopter.IsAi)).SetBotState(HelicopterBotState.Wait);
				MissionManager missions = MissionManager.Instance;
				bool destroyed = false;

				// The player's own team's object takes no damage; an opponent's is destroyed.
				MainTargetObject target = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Objects/Missions/Prefabs/base"))).GetComponent<MainTargetObject>();
				// The handler sets destroyed, so the asserts can tell whether the object raised
				// MissionObjectDestroyed.
				target.MissionObjectDestroyed += (sender, e) => destroyed = true;
				target.Init(missions.NextMissionObjectIndex, Team.Team1, 20f, missions, false);
				// Four rocket volleys are fired, each after placing the object 300 units ahead. An
				// active explosion effect shows they hit, yet destroyed must stay false.
				for (int shot = 0; shot < 4; shot++)
				{
					GameRun.PlaceAhead(target, 300f);
					GameRun.Hold(KeyCode.Mouse1, 8);
				}
				Assert.Contains(UnityEngine.Object.FindObjectsOfType<ParticleSystem>(), effect => effect.name == "Explosion(Clone)" && effect.gameObject.activeSelf);
				Assert.False(destroyed);
				// Once it is re-initialised on Team2 and registered with MissionManager, the
				// object must be destroyed and no longer found by its UserId.
				target.Init(missions.NextMissionObjectIndex, Team.Team2, 20f, missions, false);
				missions.AddMissionObject(target.UserId, target);
				GameRun.FireAt(target, 300f, KeyCode.Mouse1, 8, 10, () => !(!destroyed));
				Assert.True(destroyed);
				Assert.Null(missions.GetMissionObjectById(target.UserId));

				Barrel barrel = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Barrel"))).GetComponent<Barrel>();
				// HitOwner stays below 0 until the barrel is hit; after that it must hold the
				// player's id.
				GameRun.FireAt(barrel, 200f, KeyCode.Mouse0, 2, 150, () => !(barrel.HitOwner < 0));
				Assert.Equal(mine.UserOrderNamber, barrel.HitOwner);
				Vector3 start = barrel.transform.position;
				// Ten frames after the hit, the barrel must be higher than where it started.
				GameRun.Frames(10);
				Assert.True(barrel.transform.position.y > start.y);

				// It tumbles about each of its axes at its own rate.
				Barrel other = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Barrel"))).GetComponent<Barrel>();
				int explosions = 0;
				// The handler counts explosions so that a second one would show. One frame runs
				// before the hit and one after, so the rotation has time to change.
				other.Exploded += (exploded, playerId) => explosions++;
				GameRun.Frames(1);
				other.Hit(mine.UserOrderNamber, 1);
				GameRun.Frames(1);
				Vector3 turn = other.transform.rotation.eulerAngles;
				// The check fails only when x, y and z are all equal within 0.0001.
				Assert.False(Mathf.Abs(turn.x - turn.y) < 0.0001f && Mathf.Abs(turn.y - turn.z) < 0.0001f);

				// Once exploded, neither a hit nor a helicopter flying into it sets it off again.
				other.Hit(mine.UserOrderNamber, 1);
				// Moving the player's helicopter onto the exploded barrel and running two frames
				// must still leave the count at 1.
				mine.Transform.position = other.transform.position;
				GameRun.Frames(2);
				Assert.Equal(1, explosions);
			});
		}

		[Fact]
		public void TheBotHuntsThePlayerAndShootsHim()
		{
			Isolated.Run(() =>
			{
				GameRun.StartFreeFlight();
				Helicopter mine = PlayerFactory.GetMineHelicopter();
				Helicopter bot = PlayerFactory.HelicoptersInScene.First(helicopter => helicopter.IsAi);
				// The bot is put 1000 units ahead and the starting distance is kept, so the test
				// can check both that it closed in and that it hit.
				GameRun.PlaceAhead(bot, 1000f);
				float distance = Vector3.Distance(bot.Transform.position, mine.Transform.position);
				float hitPoints = mine.HelicopterInfo.HitPoints;

				// Steps at most 900 frames, stopping once the player's hit points fall below their
				// starting value.
				for (int frame = 0; frame < 900 && mine.HelicopterInfo.HitPoints >= hitPoints; frame++)
				{
					GameRun.Frames(1);
				}
				Assert.True(mine.HelicopterInfo.HitPoints < hitPoints);
				Assert.True(Vector3.Distance(bot.Transform.position, mine.Transform.position) < distance);
			});
		}
	}
}
