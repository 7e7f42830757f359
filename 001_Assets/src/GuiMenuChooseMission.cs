using System.Collections.Generic;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;

/// <summary>
/// The mission menu's list of missions, in the order they are offered and played (the tutorial
/// is not in it). Its entries are shared: choosing a mission sets its difficulty on the entry.
/// </summary>
public static class GuiMenuChooseMission
{
	private static readonly List<MissionDescriptionBase> allMissions = new List<MissionDescriptionBase>
	{
		new MissionDescriptionDefence()
	};

	public static List<MissionDescriptionBase> AllMissions
	{
		get { return allMissions; }
	}
}
