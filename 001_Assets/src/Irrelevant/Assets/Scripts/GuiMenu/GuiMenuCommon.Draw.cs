using System;
using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.GuiMenu.Tools;
using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.Rewards;
using UnityEngine;

namespace Irrelevant.Assets.Scripts.GuiMenu
{
	// Irrelevant.Assets.Scripts.GUI is a namespace, so the bare name would find it before UnityEngine's.
	using GUI = UnityEngine.GUI;

	public static partial class GuiMenuCommon
	{
		/// <summary>
		/// Drawing of the menus' shared parts, in design units of the 960 x 640 screen (see
		/// RectHelper):
		/// - the icon row at the bottom (icons 150 x 124, 160 apart, centred; anchored to the
		///   bottom edge) with the drop-ups above an icon (two rows of 80);
		/// - the top bar: the Back button (0, 0), the title right of it, the row of top buttons;
		/// - the main window (120, 63, 720 x 510) with its buttons on its bottom edge, and the
		///   smaller alert window (AlertHelper.DrawMainWindowMini) with its buttons 123 higher;
		/// - the hangar's helicopter name and parameter rows (left column from y 120);
		/// - the in-game pause frame (top border, navigation line, striped middle) and the rows
		///   of the round result table;
		/// - the messages that lead to the purchase pages.
		/// Buttons go through ButtonHelper; textures come from CommonGameObject's texture cache.
		/// </summary>
		public static class Draw
		{
			private const int DesignWidth = 960;
			private const int DesignHeight = 640;

			private const int IconTop = 516;
			private const int IconWidth = 150;
			private const int IconHeight = 124;
			private const int IconGap = 10;
			private const int IconStep = IconWidth + IconGap;
			private const int IconImageSize = 80;
			private const int IconImageTop = 6;
			private const int IconLabelTop = 88;
			private const int IconLabelHeight = 36;
			private const int BadgeSize = 40;
			private const int StarSize = 18;
			private const int MaxStars = 5;
			private const int DropUpHeight = 80;

			private const int MainWindowLeft = 120;
			private const int MainWindowTop = 63;
			private const int MainWindowHeight = 510;
			private const int ButtonWidth = 200;
			private const int ButtonHeight = 63;
			private const int ButtonLabelTop = 9;
			private const int SideButtonShift = 100;
			private const int MiniWindowButtonShift = 123;
			private const int DescriptionLeft = 135;
			private const int DescriptionTop = 195;
			private const int DescriptionWidth = Consts.MainWindowWidth - 25;
			private const int DescriptionHeight = 240;
			private const int SmallButtonWidth = 70;
			private const int SmallButtonStep = 80;

			private const int TopBackButtonWidth = 160;
			private const int TopBarHeight = 60;
			private const int TitleLeft = 170;
			private const int TitleTop = 8;
			private const int TopButtonWidth = 190;
			private const int TopButtonHeight = 50;

			private const int ParameterLeft = 10;
			private const int ParameterTop = 120;
			private const int ParameterWidth = 320;
			private const int ParameterRowHeight = 60;
			private const int ParameterBarWidth = 240;
			private const int ParameterColumnWidth = 60;

			private const int BorderLineHeight = 56;
			private const int StatisticsRowWidth = 730;
			private const int RewardRowHeight = 64;

			private const float DisabledOpacity = 0.5f;
			private const float ZebraOpacity = 0.6f;
			private const float OverlayOpacity = 0.8f;

			private const string NewIconSeenKey = "GuiMenuCommon.NewIconSeen.";
			private const string FacebookPageUrl = "http://www.facebook.example/game";
			private const string FaqPageUrl = "http://faq.example/game";

			private const string MainWindowTexture = "GUI/Textures/Menu3/MenuMainWindow";
			private const string ButtonTexture = "GUI/Textures/Menu3/MenuCentralButton";
			private const string ButtonPressedTexture = "GUI/Textures/Menu3/MenuCentralButtonPushed";
			private const string IconFrameTexture = "GUI/Textures/Menu3/MenuCorners";
			private const string IconFrameSelectedTexture = "GUI/Textures/Menu3/MenuCornersBold";
			private const string CheckMarkTexture = "GUI/Textures/Menu3/MenuCompleteBig";
			private const string NewBadgeTexture = "GUI/Textures/Menu3/MenuTournamentStatusIconNew";
			private const string StarTexture = "GUI/Textures/Menu3/MenuStar";
			private const string LineBackTexture = "GUI/Textures/Menu3/MenuUpgradeLineBack";
			private const string LineForeTexture = "GUI/Textures/Menu3/MenuUpgradeLineFore";
			private const string RowLightTexture = "GUI/Textures/Menu3/MenuTabLight";
			private const string RowDarkTexture = "GUI/Textures/Menu3/MenuTabDark";
			private const string RowBorderTexture = "GUI/Textures/Menu3/MenuTabBorder";
			private const string DescriptionBackTexture = "GUI/Textures/Menu3/MenuDescriptionBack";
			private const string LeftArrowTexture = "GUI/Textures/Menu3/MenuLeftArrow";
			private const string GoldTexture = "GUI/Textures/Menu3/MenuGoldSmall";
			private const string SilverTexture = "GUI/Textures/Menu3/MenuSilverSmall";
			private const string SkinLineOffTexture = "GUI/Textures/Menu3/MenuSkinLineOff";
			private const string SkinLineOnTexture = "GUI/Textures/Menu3/MenuSkinLineOn";
			private const string SkinLineSelectOnTexture = "GUI/Textures/Menu3/MenuSkinLineSelectOn";
			private const string FacebookTexture = "GUI/Textures/Menu3/MenuFacebookBlue";
			private const string SiteTexture = "GUI/Textures/Menu3/MenuLogo";
			private const string FaqTexture = "GUI/Textures/Menu3/MenuIconInstructions";
			private const string GameCenterTexture = "GUI/Textures/Menu3/MenuGameCenterIcon";
			private const string TournamentCapTexture = "GUI/Textures/Menu3/MenuTournamentIcon";
			private const string BorderLineTexture = "GUI/Textures/Menu3/MenuBorderLine";
			private const string NavigationLineTexture = "GUI/Textures/Menu3/MenuNavigationLine";
			private const string ZebraTexture = "GUI/Textures/Menu3/MenuZebra";

			private static readonly GuiMenuSlider descriptionSlider = new GuiMenuSlider();

			#region Icon row and drop-ups

			/// <summary>
			/// The left edge of icon number index in a row of count icons, centred on the 960 design
			/// width. The row stays where it is when DeviceMultipliers.DefaultWidth is widened, so
			/// extra icons go to the right.
			/// </summary>
			public static int GetLeftForIcon(int index, int count)
			{
				int rowWidth = count * IconStep - IconGap;
				return (DesignWidth - rowWidth) / 2 + index * IconStep;
			}

			/// <summary>
			/// An icon of the bottom row: a frame (bold when selected or pressed), the picture and its
			/// label under it, or at textTop inside the icon when useTextTop. An inactive icon is
			/// faded and takes no clicks; otherwise a click calls onClick(parameters). With drawStars,
			/// up to five stars (the number rounded). The trailing parameters are passed as their
			/// defaults by every caller.
			/// </summary>
			public static void DrawIcon(Texture icon, string label, Delegates.DelegateWithManyParameters onClick, object[] parameters,
										int index, int count, bool isSelected = false, bool isPressed = false, bool isActive = true,
										float opacity = 1f, bool useTextTop = false, int textTop = 0, bool isNew = false,
										bool drawStars = false, float stars = 0f, bool drawCheckMark = false, int badgeNumber = 0,
										bool isLocked = false, string hint = null)
			{
				int left = GetLeftForIcon(index, count);
				ColorHelper.SetOpacity(isActive ? opacity : opacity * DisabledOpacity);

				Rect rect = IconRowRect(left, 0, IconWidth, IconHeight);
				GUI.DrawTexture(rect, GetTexture(isSelected || isPressed ? IconFrameSelectedTexture : IconFrameTexture));
				if (icon != null)
				{
					GUI.DrawTexture(IconRowRect(left + (IconWidth - IconImageSize) / 2, IconImageTop, IconImageSize, IconImageSize), icon);
				}

				int labelTop = useTextTop ? textTop : IconLabelTop;
				FontHelper.SetFontSize(FontSize.Pt24);
				GUIStyle style = StyleHelper.LabelStyle;
				style.alignment = TextAnchor.UpperCenter;
				style.normal.textColor = isSelected ? ColorHelper.OrangeColor : ColorHelper.AlmostWhiteColor;
				LabelHelper.GuiLabel(IconRowRect(left, labelTop, IconWidth, IconLabelHeight), label, style);

				if (drawStars)
				{
					DrawStars(left, stars);
				}
				ColorHelper.ResetOpacity();

				if (isActive)
				{
					ButtonHelper.Button(rect, onClick, parameters);
				}
			}

			/// <summary>An icon of the in-game rows, whose handlers take no parameters.</summary>
			public static void DrawIcon(Texture icon, string label, Action onClick, int index, int count,
										bool isSelected = false, bool isPressed = false, bool isActive = true)
			{
				Delegates.DelegateWithManyParameters handler = delegate(object[] parameters)
				{
					if (onClick != null)
					{
						onClick();
					}
				};
				DrawIcon(icon, label, handler, null, index, count, isSelected, isPressed, isActive);
			}

			/// <summary>
			/// A line of text on an icon of the bottom row (a count, say), at textTop inside the icon
			/// when useTextTop, else where the label goes. The text is a button too. Every caller
			/// passes no texture and isNew false.
			/// </summary>
			public static void DrawStringOnIcon(string text, Texture texture, Delegates.DelegateWithManyParameters onClick, object[] parameters,
												int index, int count, bool isSelected = false, bool isPressed = false, bool isActive = true,
												float opacity = 1f, bool useTextTop = false, int textTop = 0, bool isNew = false,
												bool isBold = false, bool rightAligned = false)
			{
				int left = GetLeftForIcon(index, count);
				int top = useTextTop ? textTop : IconLabelTop;
				ColorHelper.SetOpacity(isActive ? opacity : opacity * DisabledOpacity);

				int textLeft = left + 8;
				Rect textRect = IconRowRect(textLeft, top, left + IconWidth - 8 - textLeft, 32);

				FontHelper.SetFontSize(isBold ? FontSize.Pt30 : FontSize.Pt24);
				GUIStyle style = StyleHelper.LabelStyle;
				style.alignment = rightAligned ? TextAnchor.UpperRight : TextAnchor.UpperCenter;
				style.normal.textColor = isSelected ? ColorHelper.OrangeColor : (isPressed ? ColorHelper.LightOrangeColor : ColorHelper.AlmostWhiteColor);
				LabelHelper.GuiLabel(textRect, text, style);

				ColorHelper.ResetOpacity();

				if (isActive)
				{
					ButtonHelper.Button(textRect, onClick, parameters);
				}
			}

			/// <summary>
			/// A drop-up item above an icon of the row: the lower row (upper false) sits right on the
			/// icons, the upper row above it. Placed over icon index of count, or at left when given.
			/// A disabled item is faded and takes no clicks.
			/// </summary>
			public static void DrawDropUp(Action onClick, Texture buttonTexture, Texture icon, string text, bool upper,
										  int index, int count, bool enabled = true, int left = -1)
			{
				int x = left >= 0 ? left : GetLeftForIcon(index, count);
				int top = -(upper ? 2 : 1) * DropUpHeight;
				Rect rect = IconRowRect(x, top, IconWidth, DropUpHeight);

				ColorHelper.SetOpacity(enabled ? 1f : DisabledOpacity);
				if (buttonTexture != null)
				{
					GUI.DrawTexture(rect, buttonTexture);
				}
				DrawDropUpContent(x, top, icon, text, ColorHelper.AlmostWhiteColor);
				ColorHelper.ResetOpacity();

				if (enabled)
				{
					ButtonHelper.Button(rect, onClick);
				}
			}

			/// <summary>
			/// One skin in the column of skins above the last icon of the row (row index from the
			/// bottom). An owned skin shows its name, an unowned one its gold price; while buying is
			/// armed (hasPilotSkin false) it says Buy. A skin the pilot's rank cannot have is faded.
			/// The equipped skin gets a check mark, and forkType (a group name) shows in the corner.
			/// A click calls onClick(new object[] { skin }).
			/// </summary>
			public static void DrawDropUpBuySkin(Delegates.DelegateWithManyParameters onClick, Skin skin, Texture icon, string name,
												 int price, int index, int count, bool hasPilotSkin, bool noSkin, bool noRank,
												 bool focused, bool checkMark, string forkType)
			{
				int x = GetLeftForIcon(count - 1, count);
				int top = -(index + 1) * DropUpHeight;
				Rect rect = IconRowRect(x, top, IconWidth, DropUpHeight);

				string lineTexture = !hasPilotSkin ? SkinLineSelectOnTexture : (focused ? SkinLineOnTexture : SkinLineOffTexture);
				ColorHelper.SetOpacity(noRank ? DisabledOpacity : 1f);
				GUI.DrawTexture(rect, GetTexture(lineTexture));

				string text = hasPilotSkin ? name : LocalizationManager.ToLocalizedString(LocalizationKey.Buy);
				DrawDropUpContent(x, top, icon, text, checkMark ? ColorHelper.OrangeColor : ColorHelper.AlmostWhiteColor);

				if (noSkin && price > 0)
				{
					GUI.DrawTexture(IconRowRect(x + 58, top + DropUpHeight - 30, 24, 24), GetTexture(GoldTexture));
					FontHelper.SetFontSize(FontSize.Pt24);
					GUIStyle priceStyle = StyleHelper.LabelStyle;
					priceStyle.normal.textColor = ColorHelper.OrangeColor;
					LabelHelper.GuiLabel(IconRowRect(x + 86, top + DropUpHeight - 32, IconWidth - 90, 30), price.ToString(), priceStyle);
				}
				if (checkMark)
				{
					GUI.DrawTexture(IconRowRect(x + IconWidth - 30, top + 6, 24, 24), GetTexture(CheckMarkTexture));
				}
				if (!string.IsNullOrEmpty(forkType))
				{
					FontHelper.SetFontSize(FontSize.Pt18);
					GUIStyle forkStyle = StyleHelper.LabelStyle;
					forkStyle.alignment = TextAnchor.LowerRight;
					forkStyle.normal.textColor = ColorHelper.LightGreyColor;
					LabelHelper.GuiLabel(IconRowRect(x, top, IconWidth - 6, DropUpHeight - 4), forkType, forkStyle);
				}
				ColorHelper.ResetOpacity();

				ButtonHelper.Button(rect, onClick, new object[] { skin });
			}

			#endregion

			#region Top bar and titles

			/// <summary>The button at the top left (Back), optionally with an arrow before its text.</summary>
			public static void DrawMainTopButton(string text, Action onClick, bool drawArrow = false)
			{
				Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, 0, TopBackButtonWidth, TopBarHeight, 0, 0);
				bool clicked = ButtonHelper.Button(rect, onClick);
				GUI.DrawTexture(rect, GetTexture(clicked ? ButtonPressedTexture : ButtonTexture));

				int textLeft = 0;
				if (drawArrow)
				{
					GUI.DrawTexture(RectHelper.CreateScaledRect(ScaleType.ScalePosition, 8, 14, 32, 32, 0, 0), GetTexture(LeftArrowTexture));
					textLeft = 40;
				}
				FontHelper.SetFontSize(FontSize.Pt30);
				GUIStyle style = StyleHelper.LabelStyle;
				style.alignment = TextAnchor.MiddleCenter;
				style.normal.textColor = ColorHelper.AlmostWhiteColor;
				LabelHelper.GuiLabel(RectHelper.CreateScaledRect(ScaleType.ScalePosition, textLeft, 0, TopBackButtonWidth - textLeft, TopBarHeight, 0, 0), text, style);
			}

			/// <summary>The dialog's title right of the Back button, with an optional subtitle after it.</summary>
			public static void DrawTitle(string title, string subtitle = null)
			{
				FontHelper.SetFontSize(FontSize.Pt36);
				GUIStyle style = StyleHelper.LabelStyle;
				style.normal.textColor = ColorHelper.OrangeColor;
				LabelHelper.GuiLabel(RectHelper.CreateScaledRect(ScaleType.ScalePosition, TitleLeft, TitleTop, DesignWidth - TitleLeft, TopBarHeight, 0, 0), title, style);

				if (!string.IsNullOrEmpty(subtitle))
				{
					int subtitleLeft = TitleLeft + StyleHelper.GetStringWidth(title, style) + 10;
					style.normal.textColor = ColorHelper.AlmostWhiteColor;
					LabelHelper.GuiLabel(RectHelper.CreateScaledRect(ScaleType.ScalePosition, subtitleLeft, TitleTop, DesignWidth - subtitleLeft, TopBarHeight, 0, 0), subtitle, style);
				}
			}

			/// <summary>The helicopter's full name, centred across the screen at top.</summary>
			public static void DrawHelicopterName(HelicopterModelType helicopterModelType, int top)
			{
				HelicopterModelTypeDataBase data = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
				FontHelper.SetFontSize(FontSize.Pt36);
				GUIStyle style = StyleHelper.LabelStyle;
				style.alignment = TextAnchor.UpperCenter;
				style.normal.textColor = ColorHelper.OrangeColor;
				LabelHelper.GuiLabel(RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, 0, top, DesignWidth, TopBarHeight, 0, 0), data.FullName, style);
			}

			/// <summary>
			/// The left one of three top buttons at x, y (the others follow at the step between the
			/// window's right and central button offsets). drawSeparator draws a line on its right
			/// edge, towards the middle button.
			/// </summary>
			public static void DrawTopLeftButton(int x, int y, string text, Delegates.DelegateWithManyParameters onClick,
												 bool enabled = true, bool isPressed = false, bool isSelected = false, bool isNew = false,
												 int badgeNumber = 0, bool playSound = true, bool drawSeparator = true)
			{
				DrawTopButton(x, y, text, onClick, enabled, isPressed, isSelected, playSound);
				if (drawSeparator)
				{
					Rect separator = TopButtonRect(x + TopButtonWidth + (TopButtonStep - TopButtonWidth) / 2 - 1, y + 8, 2, TopButtonHeight - 16);
					GUI.DrawTexture(separator, GetTexture(LineBackTexture));
				}
			}

			public static void DrawTopCentralButton(int x, int y, string text, Delegates.DelegateWithManyParameters onClick,
													bool enabled = true, bool isPressed = false, bool isSelected = false, bool isNew = false,
													int badgeNumber = 0, bool playSound = true)
			{
				DrawTopButton(x + TopButtonStep, y, text, onClick, enabled, isPressed, isSelected, playSound);
			}

			public static void DrawTopRightButton(int x, int y, string text, Delegates.DelegateWithManyParameters onClick,
												  bool enabled = true, bool isPressed = false, bool isSelected = false, bool isNew = false,
												  int badgeNumber = 0, bool playSound = true)
			{
				DrawTopButton(x + 2 * TopButtonStep, y, text, onClick, enabled, isPressed, isSelected, playSound);
			}

			/// <summary>
			/// A button under a screen's content (the Repair button) at left, top around the anchor.
			/// A disabled one is faded and takes no clicks.
			/// </summary>
			public static void DrawBottomCentralButton(string text, Delegates.DelegateWithManyParameters onClick, int left, int top,
													   int leftNotScaleFrom, int topNotScaleFrom, bool enabled)
			{
				DrawButton(onClick, null, text, left, top, ButtonWidth, TopButtonHeight, leftNotScaleFrom, topNotScaleFrom,
						   TextAnchor.MiddleCenter, enabled, false, true, false);
			}

			#endregion

			#region Windows and their buttons

			/// <summary>The main window, with its caption on its top edge when one is given.</summary>
			public static void DrawMainWindow(string caption = null)
			{
				GUI.DrawTexture(WindowRect(MainWindowLeft, MainWindowTop, Consts.MainWindowWidth, MainWindowHeight), GetTexture(MainWindowTexture));
				if (!string.IsNullOrEmpty(caption))
				{
					DrawWindowCaption(caption, false, false, MainWindowTop + 5);
				}
			}

			/// <summary>
			/// A window's caption at top: centred (or at the window's left) over width per cent of the
			/// window's width, in the big font or, with isSmallFont, the middle one.
			/// </summary>
			public static void DrawWindowCaption(string caption, bool leftAligned, bool isSmallFont, int top, float width = 100f)
			{
				int captionWidth = Mathf.RoundToInt(Consts.MainWindowWidth * Mathf.Clamp(width, 0f, 100f) / 100f);
				int left = leftAligned ? MainWindowLeft + 20 : MainWindowLeft + (Consts.MainWindowWidth - captionWidth) / 2;
				FontHelper.SetFontSize(isSmallFont ? FontSize.Pt30 : FontSize.Pt36);
				GUIStyle style = StyleHelper.LabelStyle;
				style.alignment = leftAligned ? TextAnchor.MiddleLeft : TextAnchor.MiddleCenter;
				style.normal.textColor = ColorHelper.OrangeColor;
				LabelHelper.GuiLabel(WindowRect(left, top, captionWidth, 50), caption, style);
			}

			/// <summary>
			/// The right button on the main window's bottom edge; applyRightOffset moves it further
			/// right, off the window.
			/// </summary>
			public static void DrawRightButtonOnMainWindow(Delegates.DelegateWithManyParameters onClick, object[] parameters, string text,
														   bool enabled = true, bool applyRightOffset = true, bool isSelected = false,
														   bool isAlertButton = false)
			{
				int left = MainWindowLeft + Consts.MainWindowRightButtonLeftOffset + (applyRightOffset ? SideButtonShift : 0);
				DrawButton(onClick, parameters, text, left, MainWindowTop + Consts.MainWindowRightButtonTopOffset, ButtonWidth, ButtonHeight,
						   Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom, TextAnchor.MiddleCenter,
						   enabled, isSelected, true, isAlertButton);
			}

			/// <summary>
			/// The button left of the right one; applyLeftOffset moves it further left.
			/// </summary>
			public static void DrawRightLeftButtonOnMainWindow(Delegates.DelegateWithManyParameters onClick, object[] parameters, string text,
															   bool leftDisabled = false, bool applyLeftOffset = true)
			{
				int left = MainWindowLeft + Consts.MainWindowRightLeftButtonLeftOffset - (applyLeftOffset ? SideButtonShift : 0);
				DrawButton(onClick, parameters, text, left, MainWindowTop + Consts.MainWindowRightButtonTopOffset, ButtonWidth, ButtonHeight,
						   Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom, TextAnchor.MiddleCenter,
						   !leftDisabled, false, true, false);
			}

			/// <summary>
			/// The right button of a window at windowLeft, windowTop (an alert's window), at the
			/// offsets from it; it takes clicks while an alert is shown.
			/// </summary>
			public static void DrawRightButtonOnAnyWindow(Delegates.DelegateWithManyParameters onClick, object[] parameters, string text,
														  int windowLeft, int windowTop, int leftNotScaleFrom, int topNotScaleFrom,
														  int leftOffset, int topOffset, TextAnchor alignment)
			{
				DrawButton(onClick, parameters, text, windowLeft + leftOffset, windowTop + topOffset, ButtonWidth, ButtonHeight,
						   leftNotScaleFrom, topNotScaleFrom, alignment, true, false, true, true);
			}

			/// <summary>The button left of the right one on an alert's window; see DrawRightButtonOnAnyWindow.</summary>
			public static void DrawRightLeftButtonOnAnyWindow(Delegates.DelegateWithManyParameters onClick, object[] parameters, string text,
															  int windowLeft, int windowTop, int leftNotScaleFrom, int topNotScaleFrom,
															  int leftOffset, int topOffset, TextAnchor alignment)
			{
				DrawRightButtonOnAnyWindow(onClick, parameters, text, windowLeft, windowTop, leftNotScaleFrom, topNotScaleFrom, leftOffset, topOffset, alignment);
			}

			/// <summary>
			/// An alert in the small window: its title, the message (scrolled when it is long) and
			/// the OK button, plus the Cancel button when showCancelButton. yesNoCaptions names them
			/// Yes and No.
			/// </summary>
			public static void DrawConfirmation(Delegates.DelegateWithManyParameters onOkClick, object[] okParameters,
												Delegates.DelegateWithManyParameters onCancelClick, object[] cancelParameters,
												string title, string message, bool showCancelButton = false, bool yesNoCaptions = false)
			{
				AlertHelper.DrawMainWindowMini(title);
				DrawDescription(message);

				int buttonTop = Consts.MainWindowRightButtonTopOffset - MiniWindowButtonShift;
				string okText = LocalizationManager.ToLocalizedString(yesNoCaptions ? LocalizationKey.Yes : LocalizationKey.Ok);
				DrawRightButtonOnAnyWindow(onOkClick, okParameters, okText, MainWindowLeft, MainWindowTop,
										   Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom,
										   Consts.MainWindowRightButtonLeftOffset, buttonTop, TextAnchor.MiddleCenter);
				if (showCancelButton)
				{
					string cancelText = LocalizationManager.ToLocalizedString(yesNoCaptions ? LocalizationKey.No : LocalizationKey.Cancel);
					DrawRightLeftButtonOnAnyWindow(onCancelClick, cancelParameters, cancelText, MainWindowLeft, MainWindowTop,
												   Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom,
												   Consts.MainWindowRightLeftButtonLeftOffset, buttonTop, TextAnchor.MiddleCenter);
				}
			}

			/// <summary>Follows drags on the alert's message while it is longer than its box.</summary>
			public static void UpdateDescriptionSlider()
			{
				descriptionSlider.Update();
			}

			/// <summary>Opens the game's Facebook page; a small button at the alert window's bottom left.</summary>
			public static void DrawFacebookButton(bool isAlertButton, int topOffset)
			{
				DrawLinkButton(0, topOffset, FacebookTexture, FacebookPageUrl, isAlertButton);
			}

			/// <summary>Opens the game's site (the page of this edition).</summary>
			public static void DrawSiteButton(bool isAlertButton, int topOffset)
			{
				DrawLinkButton(1, topOffset, SiteTexture, Options.GetVersionSite(Options.GameVersionTypeByBundle), isAlertButton);
			}

			/// <summary>Opens the game's questions and answers page.</summary>
			public static void DrawFaqButton(bool isAlertButton, int topOffset)
			{
				DrawLinkButton(2, topOffset, FaqTexture, FaqPageUrl, isAlertButton);
			}

			/// <summary>
			/// A check box with its label at left, top around the anchor; box and label are one
			/// button. isAlertButton lets it work on an alert.
			/// </summary>
			public static void DrawCheckBox(bool isChecked, string label, int left, int top, Delegates.DelegateWithManyParameters onClick,
											object[] parameters, int leftNotScaleFrom, int topNotScaleFrom, bool isAlertButton = false)
			{
				Rect box = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, 30, 30, leftNotScaleFrom, topNotScaleFrom);
				GUI.DrawTexture(box, GetTexture(IconFrameTexture));
				if (isChecked)
				{
					GUI.DrawTexture(box, GetTexture(CheckMarkTexture));
				}

				FontHelper.SetFontSize(FontSize.Pt24);
				GUIStyle style = StyleHelper.LabelStyle;
				style.alignment = TextAnchor.MiddleLeft;
				style.normal.textColor = ColorHelper.AlmostWhiteColor;
				string text = label ?? string.Empty;
				int labelWidth = StyleHelper.GetStringWidth(text, style) + 10;
				LabelHelper.GuiLabel(RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 40, top, labelWidth, 30, leftNotScaleFrom, topNotScaleFrom), text, style);

				Rect clickRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, 40 + labelWidth, 30, leftNotScaleFrom, topNotScaleFrom);
				ButtonHelper.Button(clickRect, onClick, parameters, null, null, true, isAlertButton, null);
			}

			/// <summary>
			/// A setting slider in a scrolled area (content units): its label and value text on one
			/// line and the bar under them; a click on the bar sets value between minValue and
			/// maxValue. A disabled slider does not change; a selected one is framed.
			/// </summary>
			public static void DrawSlider(int left, int top, string label, string valueText, ref float value, float minValue, float maxValue,
										  bool isDisabled, bool isSelected)
			{
				const int LabelWidth = 250;
				const int ValueWidth = 80;
				const int BarTop = 45;
				const int BarHeight = 30;

				FontHelper.SetFontSize(FontSize.Pt30);
				GUIStyle style = StyleHelper.LabelStyle;
				style.normal.textColor = ColorHelper.OrangeColor;
				LabelHelper.GuiLabel(RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, LabelWidth, 40), label, style);
				style.alignment = TextAnchor.UpperRight;
				style.normal.textColor = ColorHelper.AlmostWhiteColor;
				LabelHelper.GuiLabel(RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + LabelWidth, top, ValueWidth, 40), valueText, style);

				Rect bar = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top + BarTop, LabelWidth + ValueWidth, BarHeight);
				GUI.DrawTexture(bar, GetTexture(LineBackTexture));
				if (isSelected)
				{
					GUI.DrawTexture(bar, GetTexture(RowBorderTexture));
				}

				bool wasEnabled = GUI.enabled;
				if (isDisabled || AlertHelper.IsActive)
				{
					GUI.enabled = false;
				}
				value = GUI.HorizontalSlider(bar, value, minValue, maxValue, GUIStyle.none, GUIStyle.none);
				GUI.enabled = wasEnabled;

				float part = maxValue > minValue ? Mathf.Clamp01((value - minValue) / (maxValue - minValue)) : 0f;
				GUI.DrawTexture(new Rect(bar.x, bar.y, bar.width * part, bar.height), GetTexture(LineForeTexture));
			}

			/// <summary>
			/// A "new" badge on the corner of the rectangle (already scaled) until a button with the
			/// same title has been clicked once. Kept in PlayerPrefs.
			/// </summary>
			public static void DrawNewIcon(Rect rect, string key)
			{
				if (string.IsNullOrEmpty(key) || PlayerPrefs.GetInt(NewIconSeenKey + key, 0) == 1)
				{
					return;
				}
				float size = BadgeSize * DeviceMultipliers.SizeMultiplier;
				GUI.DrawTexture(new Rect(rect.xMax - size * 0.75f, rect.y - size * 0.25f, size, size), GetTexture(NewBadgeTexture));
			}

			/// <summary>Called by ButtonHelper when a titled button is clicked.</summary>
			internal static void MarkNewIconSeen(string key)
			{
				if (PlayerPrefs.GetInt(NewIconSeenKey + key, 0) != 1)
				{
					PlayerPrefs.SetInt(NewIconSeenKey + key, 1);
					PlayerPrefs.Save();
				}
			}

			#endregion

			#region Hangar

			/// <summary>
			/// One row of the hangar's helicopter parameters (row index from y 120): its name, its
			/// value (or three values in columns), a bar at progress with the previewed gain after it
			/// in orange, and the gain's text. drawSeparator draws a line under the row, isHighlighted
			/// frames it, setFontSize sets the row's font itself.
			/// </summary>
			public static void DrawHelicopterParameter(int index, string name, string value, float progress, float additionalProgress,
													   string additionalValue = null, bool showThreeValues = false,
													   string firstValue = null, string secondValue = null, string thirdValue = null,
													   bool drawSeparator = false, bool isHighlighted = false, bool setFontSize = false)
			{
				int top = ParameterTop + index * ParameterRowHeight;
				if (setFontSize)
				{
					FontHelper.SetFontSize(FontSize.Pt24);
				}
				if (isHighlighted)
				{
					GUI.DrawTexture(ParameterRect(ParameterLeft - 4, top - 2, ParameterWidth + 8, ParameterRowHeight - 4), GetTexture(RowBorderTexture));
				}

				GUIStyle style = StyleHelper.LabelStyle;
				style.normal.textColor = ColorHelper.LightGreyColor;
				LabelHelper.GuiLabel(ParameterRect(ParameterLeft, top, ParameterWidth, 30), name, style);

				style.alignment = TextAnchor.UpperRight;
				style.normal.textColor = ColorHelper.AlmostWhiteColor;
				if (showThreeValues)
				{
					string[] values = { firstValue, secondValue, thirdValue };
					for (int i = 0; i < values.Length; i++)
					{
						int columnLeft = ParameterLeft + ParameterWidth - (values.Length - i) * ParameterColumnWidth;
						LabelHelper.GuiLabel(ParameterRect(columnLeft, top, ParameterColumnWidth, 30), values[i], style);
					}
				}
				else
				{
					LabelHelper.GuiLabel(ParameterRect(ParameterLeft, top, ParameterWidth, 30), value, style);
				}

				float shownProgress = Mathf.Clamp01(progress);
				float shownAddition = Mathf.Clamp(additionalProgress, 0f, 1f - shownProgress);
				int barTop = top + 34;
				GUI.DrawTexture(ParameterRect(ParameterLeft, barTop, ParameterBarWidth, 10), GetTexture(LineBackTexture));
				GUI.DrawTexture(ParameterRect(ParameterLeft, barTop, ParameterBarWidth * shownProgress, 10), GetTexture(LineForeTexture));
				if (shownAddition > 0)
				{
					ColorHelper.SetGuiColor(ColorHelper.OrangeColor, GUI.color.a);
					GUI.DrawTexture(ParameterRect(ParameterLeft + ParameterBarWidth * shownProgress, barTop, ParameterBarWidth * shownAddition, 10), GetTexture(LineForeTexture));
					ColorHelper.ResetColor();
				}
				if (shownAddition > 0 && !string.IsNullOrEmpty(additionalValue))
				{
					style.normal.textColor = ColorHelper.OrangeColor;
					LabelHelper.GuiLabel(ParameterRect(ParameterLeft + ParameterBarWidth, barTop - 10, ParameterWidth - ParameterBarWidth, 30), "+" + additionalValue, style);
				}

				if (drawSeparator)
				{
					GUI.DrawTexture(ParameterRect(ParameterLeft, top + ParameterRowHeight - 6, ParameterWidth, 2), GetTexture(LineBackTexture));
				}
			}

			#endregion

			#region Purchase pages

			/// <summary>Says how much gold (or silver) is missing for price and offers the bank.</summary>
			public static void ShowNotEnoughMoneyMessage(bool isGold, int price)
			{
				ShowNotEnoughMoney(isGold, price, true);
			}

			/// <summary>
			/// As a handler: { isGold, price } and optionally a third bool, false to leave out the
			/// offer to go to the bank.
			/// </summary>
			public static void ShowNotEnoughMoneyMessage(object[] parameters)
			{
				bool isGold = (bool)parameters[0];
				int price = Convert.ToInt32(parameters[1]);
				bool offerRecharge = parameters.Length < 3 || (bool)parameters[2];
				ShowNotEnoughMoney(isGold, price, offerRecharge);
			}

			/// <summary>Opens the purchase dialog on the bank.</summary>
			public static void GoToPurchasePage(object[] parameters)
			{
				GuiMenuPurchase.CurrentTab = GuiMenuPurchase.Tab.Bank;
				Click.OnNextDialogClick(GameDialog.Purchase);
			}

			/// <summary>Opens the purchase dialog on the bank, where the VIP status is sold.</summary>
			public static void GoToVipMarketPage()
			{
				GoToPurchasePage(null);
			}

			/// <summary>
			/// Opens the purchase dialog on the other bonuses, where the daily bonus is taken. In a
			/// game it waits: GuiMenuPurchase.NeedOpenDailyBonus stays set for the menu.
			/// </summary>
			public static void GoToDailyBonusPage(object[] parameters)
			{
				if (DialogsHelper.IsInGame)
				{
					return;
				}
				GuiMenuPurchase.CurrentTab = GuiMenuPurchase.Tab.OtherBonuses;
				Click.OnNextDialogClick(GameDialog.Purchase);
			}

			#endregion

			#region In-game pause and round results

			/// <summary>The band along the top of the in-game pause screens.</summary>
			public static void DrawBorderLine()
			{
				Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, 0, 0, DesignWidth, BorderLineHeight, 0, 0);
				GUI.DrawTexture(rect, GetTexture(BorderLineTexture));
			}

			/// <summary>The band behind the icon row at the bottom of the pause screens.</summary>
			public static void DrawNavigationLine()
			{
				Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, 0, IconTop - 6, DesignWidth, DesignHeight - IconTop + 6, 0, DesignHeight);
				GUI.DrawTexture(rect, GetTexture(NavigationLineTexture));
			}

			/// <summary>The see-through stripes over the game between the two bands.</summary>
			public static void DrawZebra()
			{
				Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndSize, 0, BorderLineHeight, DesignWidth,
														IconTop - 6 - BorderLineHeight, RectHelper.NoAnchor, RectHelper.NoAnchor);
				ColorHelper.SetOpacity(ZebraOpacity);
				GUI.DrawTexture(rect, GetTexture(ZebraTexture));
				ColorHelper.ResetOpacity();
			}

			/// <summary>The pilot's rank, as the label of the reward line of the result table.</summary>
			public static string GetExperienceStringLeftPart()
			{
				return RankHelper.GetRankString(Profile.Pilot.Rank) + ":";
			}

			/// <summary>The pilot's experience, and the experience the next rank needs.</summary>
			public static string GetExperienceStringRightPart()
			{
				int experience = Profile.Pilot.Experience;
				Rank nextRank = (Rank)((int)Profile.Pilot.Rank + 1);
				if (!Enum.IsDefined(typeof(Rank), nextRank))
				{
					return experience.ToString();
				}
				return string.Format("{0} / {1}", experience, RankHelper.GetMinExperienceForRank(nextRank));
			}

			/// <summary>
			/// One player's row of the round result table, at top in the table's scrolled area: place
			/// (or the place's medal), Facebook picture (a button to the player's page), name in the
			/// player's colour with the rank under it, helicopter, silver and experience of the round
			/// (-1 leaves them out), kills and deaths. A big row adds the reward line; a tournament
			/// row adds the tournament cap, its label and the prize gold.
			/// </summary>
			public static void DrawStatisticsItem(int userId, string facebookUserId, int gameCenterUserId, bool isBig, bool isHighlighted,
												  int top, string place, Rank? rank, string userName, Color userColor, int money, int experience,
												  int frags, int deaths, string rewardLeftPart, string rewardRightPart, bool showRewardRank,
												  HelicopterModelType? helicopterModel, bool showReward = true, bool drawTournamentCap = false,
												  string label = null, Texture placeTexture = null, int lastGold = 0, int rewardGold = 0)
			{
				const int LineHeight = 66;
				int height = isBig ? Consts.StatisticsItemBigHeight : Consts.StatisticsItemSmallHeight;

				Rect row = ContentRect(0, top, StatisticsRowWidth, height - 4);
				GUI.DrawTexture(row, GetTexture(isBig ? RowDarkTexture : RowLightTexture));
				if (isHighlighted)
				{
					GUI.DrawTexture(row, GetTexture(RowBorderTexture));
				}

				FontHelper.SetFontSize(FontSize.Pt30);
				GUIStyle style = StyleHelper.LabelStyle;
				style.alignment = TextAnchor.MiddleCenter;
				style.normal.textColor = isHighlighted ? ColorHelper.OrangeColor : ColorHelper.AlmostWhiteColor;
				if (placeTexture != null)
				{
					GUI.DrawTexture(ContentRect(8, top + 9, 48, 48), placeTexture);
				}
				else
				{
					LabelHelper.GuiLabel(ContentRect(0, top, 60, LineHeight), place, style);
				}

				Texture avatar = GameCenterUserFacebookPictureHelper.GetFacebookPictureOfUser(userId, facebookUserId);
				if (avatar != null)
				{
					Rect avatarRect = ContentRect(64, top + 5, 56, 56);
					GUI.DrawTexture(avatarRect, avatar);
					if (!string.IsNullOrEmpty(facebookUserId))
					{
						ButtonHelper.Button(avatarRect, OpenFacebookPage, new object[] { userId, facebookUserId });
					}
				}
				if (drawTournamentCap)
				{
					GUI.DrawTexture(ContentRect(60, top - 4, 28, 28), GetTexture(TournamentCapTexture));
				}

				style.alignment = TextAnchor.MiddleLeft;
				style.normal.textColor = userColor;
				LabelHelper.GuiLabel(ContentRect(128, top, 230, 40), userName, style);
				if (gameCenterUserId > 0)
				{
					GUI.DrawTexture(ContentRect(336, top + 10, 20, 20), GetTexture(GameCenterTexture));
				}

				FontHelper.SetFontSize(FontSize.Pt24);
				style.normal.textColor = ColorHelper.LightGreyColor;
				if (rank.HasValue)
				{
					LabelHelper.GuiLabel(ContentRect(128, top + 36, 230, 28), RankHelper.GetRankString(rank.Value), style);
				}
				if (helicopterModel.HasValue)
				{
					string helicopterName = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModel.Value).ShortName;
					LabelHelper.GuiLabel(ContentRect(362, top, 120, LineHeight), helicopterName, style);
				}

				style.alignment = TextAnchor.MiddleRight;
				style.normal.textColor = ColorHelper.AlmostWhiteColor;
				if (money >= 0)
				{
					GUI.DrawTexture(ContentRect(486, top + 21, 24, 24), GetTexture(SilverTexture));
					LabelHelper.GuiLabel(ContentRect(512, top, 76, LineHeight), money.ToString(), style);
				}
				if (experience >= 0)
				{
					LabelHelper.GuiLabel(ContentRect(588, top, 70, LineHeight), "+" + experience, style);
				}
				LabelHelper.GuiLabel(ContentRect(658, top, 34, LineHeight), frags.ToString(), style);
				LabelHelper.GuiLabel(ContentRect(692, top, 34, LineHeight), deaths.ToString(), style);

				if (!isBig)
				{
					return;
				}

				int lineTop = top + LineHeight + 2;
				style.alignment = TextAnchor.MiddleLeft;
				if (showReward && !string.IsNullOrEmpty(rewardLeftPart))
				{
					style.normal.textColor = showRewardRank ? ColorHelper.OrangeColor : ColorHelper.LightBlueColor;
					LabelHelper.GuiLabel(ContentRect(128, lineTop, 170, 36), rewardLeftPart, style);
					style.normal.textColor = ColorHelper.AlmostWhiteColor;
					LabelHelper.GuiLabel(ContentRect(300, lineTop, 200, 36), rewardRightPart, style);
				}
				if (!string.IsNullOrEmpty(label))
				{
					style.normal.textColor = ColorHelper.LightOrangeColor;
					LabelHelper.GuiLabel(ContentRect(500, lineTop, 110, 36), label, style);
				}
				if (rewardGold > 0)
				{
					GUI.DrawTexture(ContentRect(612, lineTop + 6, 24, 24), GetTexture(GoldTexture));
					style.normal.textColor = ColorHelper.OrangeColor;
					string prize = lastGold > 0 ? string.Format("+{0} ({1})", rewardGold, lastGold) : "+" + rewardGold;
					LabelHelper.GuiLabel(ContentRect(638, lineTop, StatisticsRowWidth - 638, 36), prize, style);
				}
			}

			/// <summary>
			/// The rank-up message over the result screen: the old and new rank, the gold the rank
			/// brings and the helicopter discount won; OK calls onClose.
			/// </summary>
			public static void DrawGotNewRank(Rank oldRank, Rank newRank, Delegates.DelegateWithManyParameters onClose, int helicopterDiscount)
			{
				DrawOverlayWindow(LocalizationManager.ToLocalizedString(LocalizationKey.NewRankAchieved));

				string message = string.Format("{0} > {1}\n{2}\n+{3} {4}\n{5}: -{6}%",
											   RankHelper.GetRankString(oldRank), RankHelper.GetRankString(newRank),
											   string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.CongratsYouHaveReached), RankHelper.GetRankString(newRank)),
											   RankHelper.GetGoldRewardForRank(newRank), LocalizationManager.ToLocalizedString(LocalizationKey.Gold),
											   LocalizationManager.ToLocalizedString(LocalizationKey.HeliShop), helicopterDiscount);
				FontHelper.SetFontSize(FontSize.Pt30);
				GUIStyle style = StyleHelper.LabelStyle;
				style.alignment = TextAnchor.MiddleCenter;
				style.normal.textColor = ColorHelper.AlmostWhiteColor;
				LabelHelper.GuiLabel(WindowRect(DescriptionLeft, DescriptionTop, DescriptionWidth, DescriptionHeight), message, style);

				DrawOverlayOkButton(onClose);
			}

			/// <summary>
			/// The rewards won in the round, in a scrolled list (picture, name, what earned it,
			/// silver); OK calls onClose.
			/// </summary>
			public static void DrawPresentReward(List<RewardBase> rewards, Delegates.DelegateWithManyParameters onClose, GuiMenuSlider slider)
			{
				DrawOverlayWindow(LocalizationManager.ToLocalizedString(LocalizationKey.YouGot));

				int count = rewards != null ? rewards.Count : 0;
				slider.BeginSlider(DescriptionLeft, DescriptionTop, DescriptionWidth, DescriptionHeight,
								   Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom,
								   0, 0, DescriptionWidth, count * RewardRowHeight);
				for (int i = 0; i < count; i++)
				{
					DrawReward(rewards[i], i * RewardRowHeight);
				}
				slider.EndSlider();
				slider.DrawVerticalScrollBar(DescriptionLeft + DescriptionWidth + 4, DescriptionTop, DescriptionHeight,
											 Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom);

				DrawOverlayOkButton(onClose);
			}

			#endregion

			#region Private helpers

			private static int TopButtonStep
			{
				get { return Consts.MainWindowRightButtonLeftOffset - Consts.MainWindowRightLeftCentralButtonLeftOffset; }
			}

			private static Texture GetTexture(string path)
			{
				return CommonGameObject.Instance.MenuAndGameTextures[path];
			}

			/// <summary>A rectangle in the icon row's frame: top counts from the row's top, anchored to the bottom edge.</summary>
			private static Rect IconRowRect(float left, float top, float width, float height)
			{
				return RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, IconTop + top, width, height, 0, DesignHeight);
			}

			private static Rect WindowRect(float left, float top, float width, float height)
			{
				return RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, height,
												   Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom);
			}

			private static Rect TopButtonRect(float left, float top, float width, float height)
			{
				return RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, height, DesignWidth / 2, 0);
			}

			private static Rect ParameterRect(float left, float top, float width, float height)
			{
				return RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, height, 0, 0);
			}

			/// <summary>A rectangle in a scrolled area's content.</summary>
			private static Rect ContentRect(float left, float top, float width, float height)
			{
				return RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, height);
			}

			private static void DrawStars(int iconLeft, float stars)
			{
				int starCount = Mathf.Clamp(Mathf.RoundToInt(stars), 0, MaxStars);
				Texture star = GetTexture(StarTexture);
				for (int i = 0; i < starCount; i++)
				{
					int starLeft = iconLeft + IconWidth - 8 - (i + 1) * (StarSize + 2);
					GUI.DrawTexture(IconRowRect(starLeft, IconImageTop, StarSize, StarSize), star);
				}
			}

			private static void DrawDropUpContent(int left, int top, Texture icon, string text, Color textColor)
			{
				if (icon != null)
				{
					GUI.DrawTexture(IconRowRect(left + 6, top + 16, 48, 48), icon);
				}
				FontHelper.SetFontSize(FontSize.Pt24);
				GUIStyle style = StyleHelper.LabelStyle;
				style.alignment = TextAnchor.MiddleLeft;
				style.normal.textColor = textColor;
				LabelHelper.GuiLabel(IconRowRect(left + 58, top, IconWidth - 62, DropUpHeight / 2 + 8), text, style);
			}

			private static void DrawTopButton(int left, int top, string text, Delegates.DelegateWithManyParameters onClick,
											  bool enabled, bool isPressed, bool isSelected, bool playSound)
			{
				Rect rect = TopButtonRect(left, top, TopButtonWidth, TopButtonHeight);
				bool clicked = enabled && onClick != null && ButtonHelper.Button(rect, onClick, null, null, null, playSound, false, null);

				ColorHelper.SetOpacity(enabled ? 1f : DisabledOpacity);
				GUI.DrawTexture(rect, GetTexture(isPressed || clicked ? ButtonPressedTexture : ButtonTexture));
				if (isSelected)
				{
					GUI.DrawTexture(rect, GetTexture(RowBorderTexture));
				}
				FontHelper.SetFontSize(FontSize.Pt30);
				GUIStyle style = StyleHelper.LabelStyle;
				style.alignment = TextAnchor.MiddleCenter;
				style.normal.textColor = isPressed ? ColorHelper.OrangeColor : ColorHelper.AlmostWhiteColor;
				LabelHelper.GuiLabel(rect, text, style);
				ColorHelper.ResetOpacity();
			}

			/// <summary>
			/// A texture button with a centred label at left, top around the anchor. Disabled
			/// buttons are faded and take no clicks; a selected or clicked one shows pushed.
			/// </summary>
			private static void DrawButton(Delegates.DelegateWithManyParameters onClick, object[] parameters, string text,
										   int left, int top, int width, int height, int leftNotScaleFrom, int topNotScaleFrom,
										   TextAnchor alignment, bool enabled, bool isSelected, bool playSound, bool isAlertButton)
			{
				Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, height, leftNotScaleFrom, topNotScaleFrom);
				bool clicked = enabled && ButtonHelper.Button(rect, onClick, parameters, null, null, playSound, isAlertButton, null);

				ColorHelper.SetOpacity(enabled ? 1f : DisabledOpacity);
				GUI.DrawTexture(rect, GetTexture(clicked || isSelected ? ButtonPressedTexture : ButtonTexture));
				FontHelper.SetFontSize(FontSize.Pt30);
				GUIStyle style = StyleHelper.LabelStyle;
				style.alignment = alignment;
				style.normal.textColor = ColorHelper.AlmostWhiteColor;
				int labelTop = alignment == TextAnchor.UpperCenter || alignment == TextAnchor.UpperLeft || alignment == TextAnchor.UpperRight
								   ? top + ButtonLabelTop
								   : top;
				Rect labelRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, labelTop, width, height - (labelTop - top),
															 leftNotScaleFrom, topNotScaleFrom);
				LabelHelper.GuiLabel(labelRect, text, style);
				ColorHelper.ResetOpacity();
			}

			private static void DrawLinkButton(int slot, int topOffset, string texturePath, string url, bool isAlertButton)
			{
				int left = DescriptionLeft + slot * SmallButtonStep;
				int top = MainWindowTop + Consts.MainWindowRightButtonTopOffset + topOffset;
				Rect rect = WindowRect(left, top, SmallButtonWidth, ButtonHeight);
				GUI.DrawTexture(rect, GetTexture(texturePath));
				ButtonHelper.Button(rect, OpenUrl, new object[] { url }, null, null, true, isAlertButton, null);
			}

			/// <summary>The message of an alert in its box; a long one scrolls.</summary>
			private static void DrawDescription(string message)
			{
				GUI.DrawTexture(WindowRect(DescriptionLeft, DescriptionTop, DescriptionWidth, DescriptionHeight), GetTexture(DescriptionBackTexture));

				FontHelper.SetFontSize(FontSize.Pt30);
				GUIStyle style = StyleHelper.LabelStyle;
				style.alignment = TextAnchor.MiddleCenter;
				style.normal.textColor = ColorHelper.AlmostWhiteColor;
				string text = message ?? string.Empty;
				float multiplier = DeviceMultipliers.SizeMultiplier;
				float textHeight = style.CalcHeight(new GUIContent(text), DescriptionWidth * multiplier) / multiplier;
				int contentHeight = Mathf.Max(DescriptionHeight, Mathf.CeilToInt(textHeight));

				descriptionSlider.BeginSlider(DescriptionLeft, DescriptionTop, DescriptionWidth, DescriptionHeight,
											  Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom,
											  0, 0, DescriptionWidth, contentHeight);
				LabelHelper.GuiLabel(ContentRect(0, 0, DescriptionWidth, contentHeight), text, style);
				descriptionSlider.EndSlider();
			}

			/// <summary>Darkens the screen and draws the small window with its caption.</summary>
			private static void DrawOverlayWindow(string caption)
			{
				Rect fullScreen = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndSize, 0, 0, DeviceMultipliers.DefaultWidth,
															  DeviceMultipliers.DefaultHeight, RectHelper.NoAnchor, RectHelper.NoAnchor);
				ColorHelper.SetOpacity(OverlayOpacity);
				GUI.DrawTexture(fullScreen, GetTexture(LineBackTexture));
				ColorHelper.ResetOpacity();
				AlertHelper.DrawMainWindowMini(caption);
			}

			private static void DrawOverlayOkButton(Delegates.DelegateWithManyParameters onClose)
			{
				DrawButton(onClose, null, LocalizationManager.ToLocalizedString(LocalizationKey.Ok),
						   MainWindowLeft + Consts.MainWindowRightButtonLeftOffset,
						   MainWindowTop + Consts.MainWindowRightButtonTopOffset - MiniWindowButtonShift, ButtonWidth, ButtonHeight,
						   Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom, TextAnchor.MiddleCenter,
						   true, false, true, false);
			}

			private static void DrawReward(RewardBase reward, int top)
			{
				if (reward.Icon != null)
				{
					GUI.DrawTexture(ContentRect(8, top + 4, 56, 56), reward.Icon);
				}

				FontHelper.SetFontSize(FontSize.Pt30);
				GUIStyle style = StyleHelper.LabelStyle;
				style.normal.textColor = ColorHelper.OrangeColor;
				LabelHelper.GuiLabel(ContentRect(72, top, 460, 34), reward.Name, style);

				FontHelper.SetFontSize(FontSize.Pt24);
				style.normal.textColor = ColorHelper.LightGreyColor;
				LabelHelper.GuiLabel(ContentRect(72, top + 32, 460, 30), reward.Description, style);

				GUI.DrawTexture(ContentRect(DescriptionWidth - 130, top + 20, 24, 24), GetTexture(SilverTexture));
				style.alignment = TextAnchor.MiddleRight;
				style.normal.textColor = ColorHelper.AlmostWhiteColor;
				LabelHelper.GuiLabel(ContentRect(DescriptionWidth - 104, top, 96, RewardRowHeight), "+" + reward.Money, style);
			}

			private static void ShowNotEnoughMoney(bool isGold, int price, bool offerRecharge)
			{
				int missing = price - (isGold ? Profile.Pilot.Gold : Profile.Pilot.Money);
				string currency = LocalizationManager.ToLocalizedString(isGold ? LocalizationKey.Gold : LocalizationKey.Silver);
				string message = string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.YouDontHaveEnough), missing, currency);
				// Raised from an alert's answer (a confirmation's Yes), this one outlives that alert's hiding.
				if (AlertHelper.IsActive)
				{
					AlertHelper.DontHideOnFirstClick();
				}

				if (!offerRecharge || DialogsHelper.IsInGame || !MoneyHelper.IsPurchasePageAvailable || !NetworkManager.IsInternetAvailable)
				{
					AlertHelper.AddNotification(message);
					return;
				}

				message = string.Format("{0} {1}", message, LocalizationManager.ToLocalizedString(LocalizationKey.DoYouWantToRechargeIt));
				AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.Notification), message, true,
									 GoToPurchasePage, new object[] { isGold });
			}

			private static void OpenFacebookPage(object[] parameters)
			{
				NetworkManager.OpenUrl(GameCenterUserFacebookPictureHelper.GetFacebookUrl((int)parameters[0], (string)parameters[1]));
			}

			private static void OpenUrl(object[] parameters)
			{
				NetworkManager.OpenUrl((string)parameters[0]);
			}

			#endregion
		}
	}
}
