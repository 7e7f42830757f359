using Assets.Scripts.GuiMenu.Tools;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using static Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;

/// <summary>
/// The options page of the multiplayer pause (free flight's too): the profile settings that the
/// game reads, as check boxes, over the pause's icon row drawn by the statistics page.
/// </summary>
public static class GuiMenuInGameMultiplayerOptions
{
	private static int selectedIndex;

	public static void OnGui()
	{
		ProfileData data = Profile.ProfileData;
		DrawOption(0, LocalizationKey.OptionsFlares, data.UseFlares, delegate(object[] parameters)
		{
			data.UseFlares = !data.UseFlares;
			GameContent.FlaresOptionChanged();
		});
		DrawOption(1, LocalizationKey.OptionsHideChat, data.HideChat, delegate(object[] parameters)
		{
			// The icon row loses or regains its chat icon.
			data.HideChat = !data.HideChat;
			SetSelectedIndexToDefault();
		});
		DrawOption(2, LocalizationKey.OptionsHdEffects, data.HdEffects, delegate(object[] parameters) { data.HdEffects = !data.HdEffects; });
		DrawOption(3, LocalizationKey.OptionsVibration, data.UseVibration, delegate(object[] parameters) { data.UseVibration = !data.UseVibration; });
		GuiMenuInGameMultiplayerStatistics.DrawIcons(ref selectedIndex);
	}

	public static void Update()
	{
	}

	/// <summary>The options icon is highlighted when the page opens.</summary>
	public static void SetSelectedIndexToDefault()
	{
		selectedIndex = IsChatHidden ? 1 : 2;
	}

	private static bool IsChatHidden
	{
		get { return PlayerFactory.IsTrainingFreeFlyMission || Profile.ProfileData.HideChat; }
	}

	private static void DrawOption(int row, LocalizationKey label, bool isChecked, Delegates.DelegateWithManyParameters onClick)
	{
		Draw.DrawCheckBox(isChecked, LocalizationManager.ToLocalizedString(label), 330, 150 + row * 60, onClick, null, Consts.MainWindowSmallLeftNotScaleFrom, Consts.MainWindowSmallTopNotScaleFrom);
	}
}
