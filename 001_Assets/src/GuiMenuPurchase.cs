using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.PilotData.FreeBonus;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;

/// <summary>
/// The purchase dialog's state that the other screens set: which tab opens, and the requests to
/// open the VIP market or the daily bonus. The bank tab's screen is not in this code; the other
/// bonuses tab shows the daily bonus calendar (GuiMenuDailyBonus, see GuiMenuManager) or the list
/// of the free bonuses to earn.
/// </summary>
public static class GuiMenuPurchase
{
	private const int LeftNotScaleFrom = 480;
	private const int TopNotScaleFrom = 320;
	private const int RowHeight = 72;

	public enum Tab
	{
		Bank,
		OtherBonuses
	}

	public static Tab CurrentTab { get; set; }

	/// <summary>Asks the main menu to open the VIP market on its next frame.</summary>
	public static bool NeedOpenVipMarket { get; set; }

	/// <summary>A new day's bonus is waiting to be taken.</summary>
	public static bool NeedOpenDailyBonus { get; set; }

	/// <summary>The other bonuses tab shows the free bonuses instead of the calendar (which it opens on).</summary>
	public static bool IsFreeBonusListShown { get; set; }

	/// <summary>
	/// The other bonuses tab: the calendar or the free bonuses (FreeBonusHelper.GetBonusListToShow),
	/// each with its picture, name, description and progress, and a button that takes it once earned.
	/// </summary>
	public static void DrawOtherBonuses()
	{
		if (IsFreeBonusListShown)
		{
			GuiMenuCommon.Draw.DrawMainWindow(null);
			int top = 130;
			foreach (FreeBonus freeBonus in FreeBonusHelper.GetBonusListToShow())
			{
				DrawFreeBonus(FreeBonusHelper.GetBonus(freeBonus), top);
				top += RowHeight;
			}
		}
		else
		{
			GuiMenuDailyBonus.OnGui();
		}

		GuiMenuCommon.Draw.DrawTopLeftButton(280, 70, LocalizationManager.ToLocalizedString(LocalizationKey.DailyBonus),
			delegate(object[] parameters) { IsFreeBonusListShown = false; }, true, !IsFreeBonusListShown);
		GuiMenuCommon.Draw.DrawTopCentralButton(280, 70, LocalizationManager.ToLocalizedString(LocalizationKey.Bonus),
			delegate(object[] parameters) { IsFreeBonusListShown = true; }, true, IsFreeBonusListShown);
	}

	private static void DrawFreeBonus(FreeBonusBase bonus, int top)
	{
		if (bonus.Texture != null)
		{
			GUI.DrawTexture(ScaledRect(140, top, 64, 64), bonus.Texture);
		}

		FontHelper.SetFontSize(FontSize.Pt24);
		GUIStyle style = StyleHelper.LabelStyle;
		style.alignment = TextAnchor.UpperLeft;
		style.normal.textColor = ColorHelper.AlmostWhiteColor;
		LabelHelper.GuiLabel(ScaledRect(215, top, 400, 30), bonus.Name, style);
		FontHelper.SetFontSize(FontSize.Pt18);
		style = StyleHelper.LabelStyle;
		style.alignment = TextAnchor.UpperLeft;
		style.normal.textColor = ColorHelper.LightGreyColor;
		LabelHelper.GuiLabel(ScaledRect(215, top + 30, 400, 25), bonus.Description, style);

		int goal = bonus.CurrentState.ActionsCountToDo;
		float progress = goal > 0 ? Mathf.Clamp01((float)bonus.CompletedActions / goal) : 1f;
		GUI.DrawTexture(ScaledRect(215, top + 58, 400, 6), GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeLineBack"]);
		GUI.DrawTexture(ScaledRect(215, top + 58, 400 * progress, 6), GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeLineFore"]);

		GuiMenuCommon.Draw.DrawBottomCentralButton(LocalizationManager.ToLocalizedString(LocalizationKey.Bonus),
			delegate(object[] parameters) { FreeBonusHelper.CompleteCurrentState(bonus.FreeBonus); },
			620, top + 7, LeftNotScaleFrom, TopNotScaleFrom, bonus.CanGetBonus);
	}

	private static Rect ScaledRect(float left, float top, float width, float height)
	{
		return RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, height, LeftNotScaleFrom, TopNotScaleFrom);
	}
}
