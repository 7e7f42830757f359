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
				foreach (string button in new[] { "Profile", "Hangar", "Tournaments", "Play", "Options", "Quit" })
					Assert.True(GameRun.Shows(button), button);
			});
		}

		[Fact]
		public void TheProfileSurvivesARestart()
		{
			Isolated.Run(() =>
			{
				GameRun.Start();
				Profile.Pilot.Money = 12345;
				PlayerProfileHelper.StoreProfile(false);
			});
			Isolated.Run(() =>
			{
				GameRun.Start(restart: true);
				Assert.Equal(12345, Profile.Pilot.Money);
			});
		}
	}
}
