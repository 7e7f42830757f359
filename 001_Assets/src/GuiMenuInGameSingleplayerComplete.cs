using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;

/// <summary>
/// The end of a mission (MissionManager calls Initialize on a win or a loss): the pilot is paid
/// the experience and silver (the mission's earning and its bonuses; boosts double them), a
/// won mission is marked completed at its difficulty, and the single-player pause opens on the
/// result. The result page itself (which would show the labels) is not in this code, so it
/// draws nothing.
/// </summary>
public static class GuiMenuInGameSingleplayerComplete
{
	public static void Initialize(int experience, int earning, bool isWin = false, string bonus1Label = null,
								  int bonus1Value = 0, string bonus2Label = null, int bonus2Value = 0)
	{
		Profile.Pilot.AddExperienceWithBonuses(experience);
		Profile.Pilot.AddMoneyWithBonuses(earning + bonus1Value + bonus2Value);

		MissionDescriptionBase mission = PlayerFactory.MissionDescription;
		if (isWin && mission != null)
		{
			MissionHelper.SetMissionCompleted(mission.Key, mission.ComplexityDegree);
		}

		if (GameContent.Instance != null)
		{
			GameContent.Instance.ShowMissionCompleteDialog();
		}
	}

	public static void OnGui()
	{
	}

	public static void Update()
	{
	}
}
