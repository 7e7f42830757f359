using Assets.Scripts.Localization;

namespace Assets.Resources.Objects.Missions.Scripts.MissionDescriptions
{
	/// <summary>
	/// The base-defence mission: one stage (MissionDefenceMain) in which the player keeps the base
	/// alive with three lives. That stage ends only when the base is destroyed or the third life is
	/// lost, so its end loses the mission; the condition that wins it is not in this code.
	/// </summary>
	public class MissionDescriptionDefence : MissionDescriptionBase
	{
		/// <summary>
		/// The map is not named by the mission's own code; the first map of the menu's list is used.
		/// </summary>
		private const Level DefenceLevel = Level.MexicanGulf;

		public override string Key
		{
			get { return "Defence"; }
		}

		public override Level Level
		{
			get { return DefenceLevel; }
		}

		public override string ShortName
		{
			get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDefence); }
		}

		public override string Description
		{
			get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDefenceDescription); }
		}

		public override string Bonus1Label
		{
			get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDefenceBonus1); }
		}

		public override string Bonus2Label
		{
			get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDefenceBonus2); }
		}

		/// <summary>
		/// A win gives as much experience as its stage earns silver at the difficulty.
		/// </summary>
		public override float GetMissionExperience()
		{
			return GetMissionEarning();
		}

		protected override MissionStateBase[] CreateMissionStates()
		{
			return new MissionStateBase[] { new MissionDefenceMain() };
		}

		protected override void OnLastStateEnded()
		{
			OnMissionLose();
		}
	}
}
