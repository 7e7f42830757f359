using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Menu;

namespace Assets.Resources.Objects.Missions.Scripts.MissionDescriptions
{
	/// <summary>
	/// Free flight against a bot on the map the player has selected. It has no stages, so it is
	/// neither won nor lost; the loading screen shows a hint instead of a description.
	/// </summary>
	public class MissionDescriptionTrainingFreeFly : MissionDescriptionBase
	{
		public override string Key
		{
			get { return "TrainingFreeFly"; }
		}

		public override Level Level
		{
			get { return Options.SelectedLevel; }
		}

		public override string ShortName
		{
			get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionTrainingFreeFly); }
		}

		public override string Description
		{
			get { return string.Empty; }
		}

		protected override MissionStateBase[] CreateMissionStates()
		{
			return new MissionStateBase[0];
		}
	}
}
