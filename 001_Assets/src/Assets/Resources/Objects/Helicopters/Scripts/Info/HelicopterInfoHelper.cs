using TournamentUtils.Models;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info
{
	/// <summary>
	/// Builds the live state of a helicopter and tells whether a tournament game is flown in a lent
	/// (test-drive) helicopter.
	/// </summary>
	public static class HelicopterInfoHelper
	{
		/// <summary>
		/// The player's own helicopter gets the pilot's upgrades, wear and armory; in a test drive
		/// of another model it gets that model with no upgrades and takes no wear. Any other
		/// helicopter gets its model's base values.
		/// </summary>
		public static HelicopterInfo GetHelicopterInfoForCurrentPilot(Helicopter helicopter)
		{
			HelicopterModelTypeDataBase data = helicopter.HelicopterModelTypeData;
			if (!helicopter.IsMine)
			{
				return new HelicopterInfo(data, null, false);
			}

			PilotHelicopter pilotHelicopter = Profile.Pilot.Helicopter;
			bool isLent = pilotHelicopter == null || pilotHelicopter.HelicopterModelType != data.Type;
			return new HelicopterInfo(data, isLent ? null : pilotHelicopter, true);
		}

		/// <summary>
		/// True when the game belongs to the current tournament and that tournament lends its
		/// required helicopter to every player.
		/// </summary>
		public static bool IsHelicopterTestDrive(TournamentGame tournamentGame)
		{
			if (tournamentGame == null)
			{
				return false;
			}

			Tournament tournament = GuiTournamentUpdater.CurrentTournament;
			return tournament != null
				&& tournament.Id == tournamentGame.TournamentId
				&& tournament.Requirements != null
				&& tournament.Requirements.IsHelicopterTestDrive == true;
		}
	}
}
