using Assets.Scripts.Localization;
using UnityEngine;

namespace Assets.Resources.Objects.Missions.Scripts.MissionDescriptions
{
	/// <summary>
	/// The base-defence mission: one stage (MissionDefenceMain) in which the player keeps the base
	/// alive with three lives against the attackers. It is won when the stage ends with every attacker
	/// shot down, and lost when it ends with the base destroyed or the third life lost. After a crash
	/// the player comes back at the stage's starting point.
	/// </summary>
	public class MissionDescriptionDefence : MissionDescriptionBase
	{
		private MissionDefenceMain defence;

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

		public override bool UseCastomRespawnPoint
		{
			get { return true; }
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

		/// <summary>
		/// Where MissionDefenceMain places the player's helicopter at the start.
		/// </summary>
		public override Vector3 GetRespawnPoint()
		{
			return new Vector3(0, 100, 0);
		}

		protected override MissionStateBase[] CreateMissionStates()
		{
			defence = new MissionDefenceMain();
			return new MissionStateBase[] { defence };
		}

		protected override void OnLastStateEnded()
		{
			if (defence.IsWon)
			{
				OnMissionWin();
			}
			else
			{
				OnMissionLose();
			}
		}
	}
}
