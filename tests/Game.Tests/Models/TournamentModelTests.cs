using System;
using System.Collections.Generic;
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

			var unknown = new Tournament { StatusId = 99, RegionId = 4, ReglamentId = 5 };
			Assert.Equal(default(TournamentStatus), unknown.Status);
			Assert.Null(unknown.Region);
			Assert.Equal(Reglament.Default, unknown.Reglament);
			Assert.Null(new Tournament().Region);
		}

		[Fact]
		public void GameResultsRoundTripThroughTheirTextForm()
		{
			var game = new TournamentGame
			{
				Results = new List<TournamentGameResult>
				{
					new TournamentGameResult { GameId = 3, UserId = 10, Crashes = 1, Deaths = 2, Frags = 5, Place = 1, Rating = 2.5 },
					new TournamentGameResult { GameId = 3, UserId = 11, Place = 2, Rating = -1 }
				}
			};

			var copy = new TournamentGame();
			copy.DeserializeResults(game.SerializeResults());

			Assert.Equal(2, copy.Results.Count);
			Assert.Equal(10, copy.Results[0].UserId);
			Assert.Equal(5, copy.Results[0].Frags);
			Assert.Equal(2.5, copy.Results[0].Rating);
			Assert.Equal(12, copy.Results[0].Point);
			Assert.Equal(-1, copy.Results[1].Rating);
			Assert.Equal(10, copy.Results[1].Point);
		}

		[Fact]
		public void TournamentRoundTripsThroughJson()
		{
			var tournament = new Tournament
			{
				Id = 4,
				Name = "Cup",
				StatusId = 1,
				Requirements = new TournamentRequirements { MinExperience = 100, Price = 5 },
				Players = new List<TournamentPlayer> { new TournamentPlayer { UserId = 8, PilotName = "Ace" } }
			};

			var copy = JsonUtils.DeserializeJson<Tournament>(JsonUtils.SerializeToJson(tournament));

			Assert.Equal("Cup", copy.Name);
			Assert.Equal(TournamentStatus.Created, copy.Status);
			Assert.Equal(100, copy.Requirements.MinExperience);
			Assert.Null(copy.Requirements.MaxExperience);
			Assert.Equal("Ace", copy.Players[0].PilotName);
			Assert.Equal(tournament.StartTime, copy.StartTime);
		}
	}
}
