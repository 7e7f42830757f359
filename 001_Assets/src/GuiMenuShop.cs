using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;

/// <summary>
/// The helicopter shop's members that the hangar uses: its information overlay about a helicopter
/// model, the button that opens it and the overlay's keys. The shop screen itself is not in this
/// code. The hangar's Back closes the overlay.
/// </summary>
public static class GuiMenuShop
{
	public static bool IsShowingAdditionalInfo { get; set; }

	/// <summary>
	/// The overlay: the model's name; its parameters from the model's data, each without upgrades
	/// with what all upgrades add after it, and its ammunition; and in the side panel the rank it
	/// opens at, its price and its experience and silver multipliers.
	/// </summary>
	public static void ShowAdditionalInfo(HelicopterModelType helicopterModelType)
	{
		HelicopterModelTypeDataBase data = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
		GuiMenuCommon.Draw.DrawHelicopterName(helicopterModelType, 40);
		FontHelper.SetFontSize(FontSize.Pt24);
		int index = 0;
		foreach (HelicopterUpgradeType type in EnumHelper.GetValues<HelicopterUpgradeType>())
		{
			int value = data.GetParameterValue(type, HelicopterUpgradeLevel.WithoutUpgrade);
			int gain = data.GetParameterValue(type, HelicopterUpgradeLevel.Level3) - value;
			float maxValue = UpgradeHelper.GetParameterMaxValue(type);
			GuiMenuCommon.Draw.DrawHelicopterParameter(index, UpgradeHelper.GetNameForUpgradeTypeParameter(type), value.ToString(),
				value / maxValue, gain / maxValue, gain.ToString(), false, null, null, null, true);
			index++;
		}
		GuiMenuCommon.Draw.DrawHelicopterParameter(index, LocalizationManager.ToLocalizedString(LocalizationKey.BulletsRocketsAutoLocks), null,
			(float)data.MaxRocketCount / ProfileHelicopterHelper.MaxRocketCountOfAllHelicopter, 0, null, true,
			data.MaxBulletCount.ToString(), data.MaxRocketCount.ToString(), data.MaxAutoAimingRocketCount.ToString());

		string text = string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.HelicopterAvailableWithRank), RankHelper.GetRankString(data.MinRank));
		if (data.IsSold)
		{
			text += "\n" + LocalizationManager.ToLocalizedString(LocalizationKey.Cost) + ": " + data.Cost.GetFormattedMoneyString(!data.IsGold);
		}
		text += "\n" + LocalizationManager.ToLocalizedString(LocalizationKey.Experience) + " x" + data.ExperienceMultiplier
				+ "\n" + LocalizationManager.ToLocalizedString(LocalizationKey.Silver) + " x" + data.MoneyMultiplier;
		GUI.DrawTexture(SidePanelRect(535, 135, 335, 260), GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMainWindow"]);
		GUIStyle style = StyleHelper.LabelStyle;
		style.alignment = TextAnchor.MiddleCenter;
		style.normal.textColor = ColorHelper.AlmostWhiteColor;
		LabelHelper.GuiLabel(SidePanelRect(540, 140, 325, 250), text, style);
	}

	/// <summary>The hangar's Info button, which opens the overlay.</summary>
	public static void DrawInfoButton()
	{
		GuiMenuCommon.Draw.DrawBottomCentralButton(LocalizationManager.ToLocalizedString(LocalizationKey.Info),
			delegate(object[] parameters) { IsShowingAdditionalInfo = true; }, 760, 70, DeviceMultipliers.DefaultWidth, 0, true);
	}

	/// <summary>The overlay's keys: Enter (or a pad's X), which answers menu windows, closes it too.</summary>
	public static void Update()
	{
		if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter) || GameControllerApple.IsButtonXUp
			|| (JoystickGameController.IsHasKnowPads && JoystickGameController.isPressed(ControllerButtons.BUTX)))
		{
			IsShowingAdditionalInfo = false;
		}
	}

	private static Rect SidePanelRect(int left, int top, int width, int height)
	{
		return RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, height, Consts.MainWindowLeftNotScaleFrom, 135);
	}
}
