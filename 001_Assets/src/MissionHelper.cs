using System.Collections.Generic;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Irrelevant.Assets.Scripts.Menu;

/// <summary>
/// Which missions the pilot has completed at which difficulty (kept in the profile), and the order
/// of the missions (GuiMenuChooseMission.AllMissions; the tutorial comes before them).
/// </summary>
public static class MissionHelper
{
	public static bool IsMissionCompleted(string key, ComplexityDegree complexityDegree)
	{
		return Profile.Pilot.CompletedMissions.Contains(GetEntry(key, complexityDegree));
	}

	public static void SetMissionCompleted(string key, ComplexityDegree complexityDegree)
	{
		string entry = GetEntry(key, complexityDegree);
		List<string> completedMissions = Profile.Pilot.CompletedMissions;
		if (!completedMissions.Contains(entry))
		{
			completedMissions.Add(entry);
			Profile.OnDataChanged();
		}
	}

	/// <summary>
	/// How many of the missions are completed at the difficulty.
	/// </summary>
	public static int GetCompletedMissionCount(ComplexityDegree complexityDegree)
	{
		int count = 0;
		foreach (MissionDescriptionBase mission in GuiMenuChooseMission.AllMissions)
		{
			if (IsMissionCompleted(mission.Key, complexityDegree))
			{
				count++;
			}
		}

		return count;
	}

	/// <summary>
	/// How many of the missions are not completed at any difficulty.
	/// </summary>
	public static int GetNotCompletedMissionCount()
	{
		int count = 0;
		foreach (MissionDescriptionBase mission in GuiMenuChooseMission.AllMissions)
		{
			if (!IsMissionCompleted(mission.Key, ComplexityDegree.Easy)
				&& !IsMissionCompleted(mission.Key, ComplexityDegree.Normal)
				&& !IsMissionCompleted(mission.Key, ComplexityDegree.Hard))
			{
				count++;
			}
		}

		return count;
	}

	/// <summary>
	/// The mission's number, counted from 1; 0 for a mission not in the list (the tutorial).
	/// </summary>
	public static int GetMissionNumber(MissionDescriptionBase missionDescription)
	{
		List<MissionDescriptionBase> missions = GuiMenuChooseMission.AllMissions;
		for (int i = 0; i < missions.Count; i++)
		{
			if (missions[i].Key == missionDescription.Key)
			{
				return i + 1;
			}
		}

		return 0;
	}

	private static string GetEntry(string key, ComplexityDegree complexityDegree)
	{
		return key + "|" + (int)complexityDegree;
	}
}
