/*
 * Draws the daily-bonus screen with Unity's immediate-mode GUI: a main window, a header about
 * today's reward, and a 6×5 grid of 30 day cells. The Daily entry of the pilot's free bonuses is
 * looked up on every call, and each cell compares its day with Profile.Pilot.BonusesCount and the
 * bonus's IsTaken flag to pick a claimed, current or future look. Only the current, unclaimed day
 * gets a pulsing frame and a button that completes the daily state. The pulse's alpha and
 * direction live in static fields so the animation carries across calls.
 */
using System;
using System.Linq;
using Assets.Scripts.World.Players.PilotData.FreeBonus;
using Assets.Scripts.Localization;
using static Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;
using UnityEngine;
using Assets.Scripts.World.Players.PilotData.UpgradeBonus;

public static class GuiMenuDailyBonus
{
	/// <summary>
	/// Passed as the last two arguments of every CreateScaledRect call here, so all rects share one
	/// layout basis.
	/// </summary>
	private const int LeftNotScaleFrom = 480; //x
	private const int TopNotScaleFrom = 320;  //y
	/// <summary>
	/// Cell size, also used to centre icons and text inside a cell.
	/// </summary>
	private const int CellHeight = 62;
	private const int CellWidth = 112;
	/// <summary>
	/// Alpha of the pulsing frame on the current day; starts at 0 and keeps its value between
	/// calls.
	/// </summary>
	private static float opocity;
	/// <summary>
	/// Pulse direction: -1 fades out, +1 fades in.
	/// </summary>
	private static int sign = -1;

	public static void Awake()
	{
	}

	public static void OnGui()
	{
		DrawBox();
		DrawCalendar();
	}

	private static void DrawBox()
	{
		Draw.DrawMainWindow(null);
	}

	private static void DrawCalendar()
	{
		// First throws if the pilot has no Daily bonus, so the screen needs that entry to exist.
		var dailyBonus = (from fb in Profile.Pilot.FreeBonuses
						  where fb.FreeBonus == Assets.Scripts.World.Players.PilotData.FreeBonus.FreeBonus.Daily
						  select fb).ToList().First();
		DrawBonusInfo(dailyBonus);

		// Days run 1 to 30 row by row; row 2, column 3 is day 8.
		int day = 1;
		for (int i = 1; i <= 6; i++)
		{
			for (int j = 1; j <= 5; j++)
			{
				DrawCell(i, j, dailyBonus, day);
				day++;
			}
		}
	}

	private static void DrawBonusInfo(FreeBonusBase dailyBonus)
	{
		string myBonus = string.Empty;

		// Once taken, the header lists today's reward. Money wins over upgrade bonuses, which win
		// over armory items.
		if (dailyBonus.IsTaken)
		{
			var state = (dailyBonus as FreeBonusDaily).TodayState;

			if (state.IsGivenMoney)
			{
				myBonus = string.Format("{0} {1}", state.Money.Value.GetFormattedMoneyString(), state.IsGold ? LocalizationManager.ToLocalizedString(LocalizationKey.Gold) : LocalizationManager.ToLocalizedString(LocalizationKey.Silver));
			}
			else if (state.IsGivenUpgradeBonuses)
			{
				foreach (var upgradeBonus in state.UpgradeBonusDictionary)
				{
					// Integer division by 24, so 72 gives 3 and 30 gives 1; the plural word is
					// used only when days is above 1.
					int days = upgradeBonus.Value / 24;
					myBonus += string.Format("{0} {1} ({2} {3})",
											 LocalizationManager.ToLocalizedString(LocalizationKey.Boost),
											 upgradeBonus.Key.GetNameForUpgradeBonus().ToUpper(),
											 days,
											 days > 1 ? LocalizationManager.ToLocalizedString(LocalizationKey.DaysLong).ToLower() : LocalizationManager.ToLocalizedString(LocalizationKey.Day).ToLower());
				}
			}
			else if (state.IsGivenArmory)
			{
				foreach (var res in state.ArmoryItemDictionary)
				{
					myBonus += string.Format("{0} x{1} ", ArmoryManager.GetName(res.Key), res.Value);
				}
			}

			// The reward text gets the localized "you got" prefix in front.
			myBonus = string.Format("{0} {1}", LocalizationManager.ToLocalizedString(LocalizationKey.YouGot), myBonus);
		}
		else
		{
			myBonus = LocalizationManager.ToLocalizedString(LocalizationKey.TakeBonus);
		}

		GUIStyle labelStyle = StyleHelper.LabelStyle;
		FontHelper.SetFontSize(FontSize.Pt24);
		labelStyle.alignment = TextAnchor.UpperCenter;
		labelStyle.normal.textColor = ColorHelper.AlmostWhiteColor;
		var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 120, 130, 700, 100, LeftNotScaleFrom, TopNotScaleFrom);
		rect.GuiLabel(string.Format(myBonus), labelStyle);
	}

	private static void DrawCell(int i, int j, FreeBonusBase dailyBonus, int day)
	{
		GUIStyle labelStyle = StyleHelper.LabelStyle;
		FontHelper.SetFontSize(FontSize.Pt18);
		labelStyle.alignment = TextAnchor.UpperCenter;
		Texture back;
		bool isAcceptable = false;
		// With BonusesCount 4 and today taken, days 1–4 are checked; if not taken, days 1–3 are
		// checked and day 4 is the clickable current day.
		if (day < Profile.Pilot.BonusesCount || (day == Profile.Pilot.BonusesCount && dailyBonus.IsTaken))
		{
			back = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/CalendarBackCheck"];
			labelStyle.normal.textColor = ColorHelper.LightGreyColor;
		}
		else if (day == Profile.Pilot.BonusesCount)
		{
			back = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/CalendarBackDays"];
			labelStyle.normal.textColor = ColorHelper.AlmostWhiteColor;
			isAcceptable = true;
		}
		else
		{
			back = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/CalendarBackDays"];
			// Among future days, every fifth (5, 10, … 30) is shown in orange.
			labelStyle.normal.textColor = day % 5 == 0 ? ColorHelper.OrangeColor : ColorHelper.LightGreyColor;
		}

		// Row 2, column 3 gives y = 170 + 68 = 238 and x = 170 + 244 = 414.
		var y = 170 + (CellHeight + 6) * (i - 1);
		var x = 170 + (CellWidth + 10) * (j - 1);
		var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, x, y, CellWidth, CellHeight, LeftNotScaleFrom, TopNotScaleFrom);
		GUI.DrawTexture(rect, back);

		if (isAcceptable)
		{
			back = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/CalendarFrame"];
			// Unscaled time keeps the pulse moving when the game's time scale changes. Alpha
			// bounces between about 0.3 and 1; from the starting 0 with sign -1, the first step
			// drops below 0.3 and turns the direction upward.
			opocity += Time.unscaledDeltaTime * sign * 1f;
			if (opocity > 1f && sign > 0) sign = -1;
			else if (opocity < 0.3 && sign < 0) sign = 1;
			// Opacity is reset right after the frame so later drawing is not faded.
			ColorHelper.SetOpacity(opocity);
			GUI.DrawTexture(rect, back);
			ColorHelper.ResetOpacity();

			// The whole cell works as the claim button.
			ButtonHelper.Button(rect, OnGetBonusClick, null, null, true, false, null);
		}

		// The day label is drawn after the textures so it sits on top.
		rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, x, y, CellWidth, CellHeight, LeftNotScaleFrom, TopNotScaleFrom);
		rect.GuiLabel(LocalizationManager.ToLocalizedString(LocalizationKey.Day).ToUpper() + " " + day, labelStyle);

		// States are indexed from 0, so 30 entries are needed for the full grid.
		var dayState =  dailyBonus.States[day - 1];
		// Same test as above: claimed days show the completed mark instead of their reward.
		if (day < Profile.Pilot.BonusesCount || (day == Profile.Pilot.BonusesCount && dailyBonus.IsTaken))
		{
			DrawComplitedBonusImage(x + 29, y + 20);
		}
		else if (dayState.IsGivenMoney)
		{
			DrawCoinAndMoney(x, y + 25, dayState.Money.Value, dayState.IsGold);
		}
		else if (dayState.IsGivenUpgradeBonuses)
		{
			DrawUpgradeBonus(x, y + 25);
		}
		else
		{
			DrawOther(x, y);
		}
	}

	private static void OnGetBonusClick()
	{
		// The claim is sent only while the network is available; otherwise a no-network
		// notification is shown.
		if(NetworkManager.IsInternetAvailable)
		{
			FreeBonusHelper.CompleteCurrentState(Assets.Scripts.World.Players.PilotData.FreeBonus.FreeBonus.Daily);
		}
		else
		{
			AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.NoNetwork), true,5f,true);
		}
	}

	private static void DrawCoin(int left, int top, bool isGold)
	{
		var coin = isGold ? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuGoldBig"] : CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuSilverBig"];
		// Gold draws three coins 8 units apart, so it centres coin.width + 16; with a 40-wide coin
		// the offset is (112 − 40 − 16) / 2 = 28.
		left = isGold ? left + (CellWidth - coin.width - 16) / 2 : left + (CellWidth - coin.width) / 2;
		var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top + 23, coin.width, coin.height, LeftNotScaleFrom, TopNotScaleFrom);
		GUI.DrawTexture(rect, coin);

		if (isGold)
		{
			rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 8, top + 23, coin.width, coin.height, LeftNotScaleFrom, TopNotScaleFrom);
			GUI.DrawTexture(rect, coin);
			rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 16, top + 23, coin.width, coin.height, LeftNotScaleFrom, TopNotScaleFrom);
			GUI.DrawTexture(rect, coin);
		}
	}

	private static void DrawCoinAndMoney(int left, int top, int money, bool isGold)
	{
		FontHelper.SetFontSize(FontSize.Pt24);
		var moneyLabelStyle = StyleHelper.LabelStyle;
		moneyLabelStyle.normal.textColor = isGold ? ColorHelper.OrangeColor : Color.white;
		moneyLabelStyle.alignment = TextAnchor.UpperLeft;
		var s = money.GetFormattedMoneyString();

		// Amounts over 1000 are shown in thousands with integer division, so 2500 shows as 2 and a
		// "k"; exactly 1000 stays in full.
		if (money > 1000)
		{
			s = (money / 1000).GetFormattedMoneyString() + "k";
		}

		var width = StyleHelper.GetStringWidth(s, moneyLabelStyle);
		int offset = 5;
		var moneyIcon = isGold ? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuGoldSmall"] : CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuSilverSmall"];
		// Icon, a 5-unit gap and the text are centred together in the cell.
		var fullW = moneyIcon.width + offset + width;
		left = left + (CellWidth - fullW) / 2;
		var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, moneyIcon.width, moneyIcon.height, LeftNotScaleFrom, TopNotScaleFrom);
		GUI.DrawTexture(rect, moneyIcon);

		rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + moneyIcon.width + offset, top, CellWidth, CellHeight, LeftNotScaleFrom, TopNotScaleFrom);
		rect.GuiLabel(s, moneyLabelStyle);
	}

	private static void DrawUpgradeBonus(int left, int top)
	{
		// The same three icons are drawn whatever upgrades the day gives.
		var tex = UpgradeBonusHelper.GetIconForUpgradeBonus(UpgradeBonus.Repair);
		// Icons are shrunk by 1.6 and truncated, and each next icon overlaps the previous one by 2
		// units.
		var width = (int)(tex.width / 1.6);
		var height = (int)(tex.height / 1.6);
		var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 14, top + 0, width, height, LeftNotScaleFrom, TopNotScaleFrom);
		GUI.DrawTexture(rect, tex);
		tex = UpgradeBonusHelper.GetIconForUpgradeBonus(UpgradeBonus.Gesture);
		rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 14 + width - 2, top + 0, width, height, LeftNotScaleFrom, TopNotScaleFrom);
		GUI.DrawTexture(rect, tex);
		tex = UpgradeBonusHelper.GetIconForUpgradeBonus(UpgradeBonus.Radar);
		rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 14 + width + width - 4, top + 0, width, height, LeftNotScaleFrom, TopNotScaleFrom);
		GUI.DrawTexture(rect, tex);
	}

	private static void DrawComplitedBonusImage(int left, int top)
	{
		// The completed mark is drawn at a fixed 48×36 size.
		var tex = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuCompleteBig"];
		var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, 48, 36, LeftNotScaleFrom, TopNotScaleFrom);
		GUI.DrawTexture(rect, tex);
	}

	private static void DrawOther(int left, int top)
	{
		var tex = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/CalendarLock"];
		// The 30-wide lock is centred: 41 + 15 = 56, half of the 112 cell width.
		left += 41;
		var rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top + 24, 30, 30, LeftNotScaleFrom, TopNotScaleFrom);
		GUI.DrawTexture(rect, tex);
	}
}
