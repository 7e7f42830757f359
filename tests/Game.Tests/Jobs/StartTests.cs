/*
 * Boots the game on different platforms and checks the first scene. The default platform gets the
 * main menu with its buttons, a phone gets the menu without Quit, and an unsupported device gets a
 * centred notice.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
	public class StartTests
	{
		[Fact]
		public void BootReachesTheMainMenuWithItsNavigationBar()
		{
			Isolated.Run(() =>
			{
				GameRun.Start();

				Assert.Equal("Menu", Application.loadedLevelName);
				foreach (string button in new[] { "Profile", "Hangar", "Tournaments", "Play", "Options", "Statistics", "Quit", "Shop", "Bonus" })
					Assert.True(GameRun.Shows(button), button);
			});
		}

		[Fact]
		public void OnAPhoneTheMainMenuHasNoQuit()
		{
			Isolated.Run(() =>
			{
				GameRun.Start("IPhonePlayer");

				Assert.True(GameRun.Shows("Play"));
				Assert.False(GameRun.Shows("Quit"));
			});
		}

		[Fact]
		public void AnUnsupportedDeviceGetsTheCentredNoticeInsteadOfTheMenu()
		{
			Isolated.Run(() =>
			{
				GameRun.Start("PS3");

				Assert.Equal("NotSupportedDevice", Application.loadedLevelName);
				Assert.True(GameRun.Shows("Sorry, this device is not supported."));
				GuiRecord window = GUI.LastPass.First(record => record.TextureName == "MenuAlertWindow");
				// The notice window's centre is the screen centre, (480, 320), in the GUI's
				// coordinates.
				Assert.Equal(new Vector2(480f, 320f), window.Rect.center);
				GameRun.Click("Quit");
				Assert.True(EngineHost.QuitRequested);
			});
		}
	}
}
