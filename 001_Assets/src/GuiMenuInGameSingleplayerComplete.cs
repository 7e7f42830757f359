using System.Collections.Generic;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using UnityEngine;
using static Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;

/// <summary>
/// The end of a mission (MissionManager calls Initialize on a win or a loss): the pilot is paid
/// the experience and silver (the mission's earning and its bonuses; boosts double them), a
/// won mission is marked completed at its difficulty, and the single-player pause opens on the
/// result: the mission's name, complete or failed, what was paid, and the icons Next (after a
/// win), Restart and Main menu.
/// </summary>
public static class GuiMenuInGameSingleplayerComplete
{
	private static readonly List<string> ResultLines = new List<string>();
	private static bool isMissionWon;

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

		isMissionWon = isWin;
		ResultLines.Clear();
		ResultLines.Add(LocalizationManager.ToLocalizedString(isWin ? LocalizationKey.MissionComplete : LocalizationKey.MissionFailed));
		ResultLines.Add(LocalizationManager.ToLocalizedString(LocalizationKey.Experience) + ": +" + experience);
		ResultLines.Add(LocalizationManager.ToLocalizedString(LocalizationKey.Silver) + ": +" + earning);
		if (!string.IsNullOrEmpty(bonus1Label))
		{
			ResultLines.Add(bonus1Label + ": +" + bonus1Value);
		}
		if (!string.IsNullOrEmpty(bonus2Label))
		{
			ResultLines.Add(bonus2Label + ": +" + bonus2Value);
		}

		if (GameContent.Instance != null)
		{
			GameContent.Instance.ShowMissionCompleteDialog();
		}
	}

	public static void OnGui()
	{
		FontHelper.SetFontSize(FontSize.Pt30);
		GUIStyle style = StyleHelper.LabelStyle;
		style.alignment = TextAnchor.UpperCenter;
		style.normal.textColor = ColorHelper.AlmostWhiteColor;
		MissionDescriptionBase mission = PlayerFactory.MissionDescription;
		if (mission != null)
		{
			LabelHelper.GuiLabel(RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, 0, 90, 960, 50), mission.ShortName, style);
		}
		for (int i = 0; i < ResultLines.Count; i++)
		{
			LabelHelper.GuiLabel(RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, 0, 160 + i * 50, 960, 50), ResultLines[i], style);
		}

		int index = 0;
		int count = isMissionWon ? 3 : 2;
		if (isMissionWon)
		{
			Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconCompaign"], LocalizationManager.ToLocalizedString(LocalizationKey.NextMission).ToUpper(), GuiMenuInGamePause.OnSingleplayerPlayNextClick, index++, count);
		}
		Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconResume"], LocalizationManager.ToLocalizedString(LocalizationKey.Restart).ToUpper(), GuiMenuInGamePause.OnSingleplayerRestartClick, index++, count);
		Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"], LocalizationManager.ToLocalizedString(LocalizationKey.MainMenu).ToUpper(), GuiMenuInGamePause.OnSingleplayerMainMenuClick, index, count);
	}

	public static void Update()
	{
	}
}
