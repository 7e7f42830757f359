using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Runs the game as the example does: the engine stand-in on the boot level, with a fresh data
	/// folder, then frames, clicks and keys, and reads back the screen record.
	/// </summary>
	public static class GameRun
	{
		/// <summary>
		/// A first start on a new device (a fresh data folder), or a restart on the same one. Run it
		/// inside Isolated.Run, so the game's static state is new, as in a new process. On Android,
		/// androidStore picks the store edition (Amazon or Samsung; Google Play when null); a
		/// serverGame starts the tournament server mode for that game.
		/// </summary>
		public static void Start(string platform = null, bool restart = false, string androidStore = null, string serverGame = null)
		{
			if (!restart)
			{
				string dataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(dataFolder);
				Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataFolder);
			}
			Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
			Environment.SetEnvironmentVariable("UNITY_ANDROID_STORE", androidStore);
			Environment.SetEnvironmentVariable("TOURNAMENT_SERVER_GAME", serverGame);
			Environment.SetEnvironmentVariable("UNITY_LOG", "0");
			EngineHost.Start(GameStart.BuildLevel, GameStart.BootLevel);
			Frames(30);
		}

		public static void Frames(int count)
		{
			EngineHost.Frames(count);
			Assert.Empty(EngineHost.Exceptions);
		}

		public static IList<string> Screen()
		{
			return EngineHost.Screen();
		}

		public static bool Shows(string text)
		{
			return GUI.LastPass.Any(record => record.Text == text);
		}

		/// <summary>
		/// Clicks the middle of the button under the first label (or button) showing this text.
		/// </summary>
		public static void Click(string text)
		{
			GuiRecord shown = GUI.LastPass.FirstOrDefault(record => record.Text == text);
			Assert.True(shown != null, "not on screen: " + text + "\n" + string.Join("\n", Screen()));
			EngineHost.Click(shown.Rect.x + shown.Rect.width / 2, shown.Rect.y + shown.Rect.height / 2);
			Frames(15);
		}

		public static void Key(KeyCode key)
		{
			EngineHost.Key(key);
			Assert.Empty(EngineHost.Exceptions);
		}

		/// <summary>A left click at (x, y), then the frames a screen switch takes.</summary>
		public static void ClickAt(float x, float y)
		{
			EngineHost.Click(x, y);
			Frames(15);
		}

		/// <summary>
		/// A first start left at the main menu with nothing over it: the tutorial offer refused, and
		/// the day's bonus page, which opens on a new day, left with Escape.
		/// </summary>
		public static void StartAtMainMenu(string platform = null)
		{
			Start(platform);
			Click("No");
			Frames(30);
			Assert.Equal(GameDialog.Purchase, DialogsHelper.CurrentDialog);
			Key(KeyCode.Escape);
			Frames(15);
		}

		/// <summary>
		/// Clicks an NGUI object (found by its path of names, e.g. "Tournament View Info/Button Tree")
		/// as NGUI delivers a click, then runs 15 frames.
		/// </summary>
		public static void ClickNgui(string path)
		{
			Assert.True(UICamera.Click(GameObject.Find(path)), "no active NGUI object to click: " + path);
			Frames(15);
		}

		/// <summary>
		/// The text of the NGUI label found by its path of names.
		/// </summary>
		public static string Label(string path)
		{
			return GameObject.Find(path).GetComponent<UILabel>().text;
		}

		public static void Hold(KeyCode key, int frames)
		{
			EngineHost.Hold(key, frames);
			Assert.Empty(EngineHost.Exceptions);
		}

		/// <summary>
		/// A first start at the main menu, then Play, Local: free flight on its map.
		/// </summary>
		public static void StartFreeFlight(string platform = null)
		{
			StartAtMainMenu(platform);
			Click("Play");
			Click("Local");
			Frames(60);
		}

		/// <summary>
		/// Puts the object on the line of sight of the player's camera, at the distance, where the
		/// crosshair aims.
		/// </summary>
		public static void PlaceAhead(Component thing, float distance)
		{
			Transform view = Camera.main.transform;
			thing.transform.position = view.position + view.forward * distance;
		}

		/// <summary>
		/// Puts the thing ahead at the distance and holds the fire key for the frames, again until
		/// done or the tries run out.
		/// </summary>
		public static void FireAt(Component thing, float distance, KeyCode key, int frames, int tries, Func<bool> done)
		{
			for (int shot = 0; shot < tries && !done(); shot++)
			{
				PlaceAhead(thing, distance);
				Hold(key, frames);
			}
		}
	}
}
