/*
 * Tests that Tournament maps its Status, Region and Reglament from ids, with unknown ids giving
 * the default status, a null region and Reglament.Default.
 */
using TournamentUtils.Models;
using Xunit;

namespace Game.Tests.Models
{
	public class TournamentModelTests
	{
		[Fact]
		public void StatusRegionAndReglamentComeFromTheirIds()
		{
			var known = new Tournament { StatusId = 2, RegionId = 7, ReglamentId = 1 };
			Assert.Equal(TournamentStatus.Active, known.Status);
			Assert.Equal(Region.Japan, known.Region);
			Assert.Equal(Reglament.Default, known.Reglament);

			// A RegionId of 4 and an unset RegionId both give a null Region.
			var unknown = new Tournament { StatusId = 99, RegionId = 4, ReglamentId = 5 };
			Assert.Equal(default(TournamentStatus), unknown.Status);
			Assert.Null(unknown.Region);
			Assert.Equal(Reglament.Default, unknown.Reglament);
			Assert.Null(new Tournament().Region);
		}
	}
}
