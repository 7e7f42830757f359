/*
 * Draws the armory screen with immediate-mode GUI calls and moves a keyboard or gamepad focus
 * across it. OnGui redraws everything on each GUI pass from the shared static state. Update reads
 * input, changes that state, and only then counts down the key-repeat timer. The focus is level, a
 * row from 1 (top buttons) to 3, while currentArmoryItemType and currentArmoryItem pick the
 * category whose items are listed and the item shown in the side panel. Icon and item clicks
 * change that selection, and the side panel's purchase button leads through a confirmation alert
 * to ArmoryManager.PurchaseItem.
 */
using System;
using Assets.Scripts.GuiMenu;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils;
using Assets.Scripts.World.Players.PilotData.VipStatus;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;

namespace Assets.Scripts.GuiMenu
{
	using GUI = UnityEngine.GUI;
	public static class GuiMenuArmory
	{
		/// <summary>
		/// Seconds of unscaled time after an accepted press before IsKeyPressed accepts another, so
		/// a held stick or pad direction repeats four times a second.
		/// </summary>
		private const float TimeBeetweenPressingKeys = 0.25f;
		/// <summary>
		/// Focus row, kept within 1 to 3 by CheckUpDownKeys; Awake sets it back to 1.
		/// </summary>
		public static int level;
		private static bool isConfirmToBuyShowed;
		/// <summary>
		/// Set from ArmoryManager.SelectedGun when the class is initialized, in step with the Gun
		/// type below.
		/// </summary>
		public static ArmoryItem currentArmoryItem = ArmoryManager.SelectedGun;
		public static ArmoryItemType currentArmoryItemType = ArmoryItemType.Gun;
		private static float timeLeftToPressKey;
		/// <summary>
		/// Column of the focus within row 2, kept between 1 and 3 by the left and right handlers
		/// and set to 1 on entering row 2 or 3.
		/// </summary>
		private static int selectedIndexDurationButton;

		/// <summary>
		/// False while the cooldown runs or while AlertHelper or AppleControllerInstruction reports
		/// active, so no navigation reaches this menu behind them.
		/// </summary>
		private static bool CanPressKey
		{
			get { return timeLeftToPressKey <= 0 && !AlertHelper.IsActive && !AppleControllerInstruction.IsActive; }
		}

		private static bool MarkBoostButton
		{
			get { return (!JoystickGameController.IsHasKnowPads || level == 3); }
		}

		private static bool MarkDurationButton
		{
			get { return (JoystickGameController.IsHasKnowPads || level == 2); }
		}

		/// <summary>
		/// Call when the screen opens, so the focus starts on the top row.
		/// </summary>
		public static void Awake()
		{
			level = 1;
			isConfirmToBuyShowed = false;
		}

		public static void Back()
		{
			GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Helicopter, AnimationManager.AnimationDurationToSwitchMenuDialogs);
		}

		public static void OnGui()
		{
			DrawDialogName();
			DrawTopButtons();
			DrawBuyButtons();
			DrawIcons();
			DrawPointer();
			DrawSidePanel();
		}
		
		/// <summary>
		/// Input checks run before the timer is decremented, and an accepted press starts the
		/// cooldown, so at most one IsKeyPressed call returns true per frame. For example, an
		/// accepted left press leaves the right, up, down and Enter key tests false until the timer
		/// runs out.
		/// </summary>
		public static void Update()
		{
			CheckLeftRightKeys();
			CheckUpDownKeys();
			CheckEnterKey();
			UpdateTimeToPressKey();
			GuiMenuCommon.RotateHelicopterTouch.UpdateTouchForRotation();
		}

		private static void CheckLeftRightKeys()
		{
			if (IsKeyPressed(KeyCode.LeftArrow))
			{
				LeftKeyPressed(null);
			}
			if (IsKeyPressed(KeyCode.RightArrow))
			{
				RightKeyPressed(null);
			}
		}

		/// <summary>
		/// Ignores its argument and acts on the focus row: row 1 opens the shop and row 2 steps the
		/// column left.
		/// </summary>
		public static void LeftKeyPressed(object[] objects)
		{
			switch (level)
			{
				case 3:
					ClickLeftOn3Level();
					break;
				case 2:
					ClickLeftOn2Level();
					break;
				case 1:
					ClickLeftOn1Level();
					break;
			}
		}

		private static void ClickLeftOn3Level()
		{
		}

		private static void ClickLeftOn2Level()
		{
			// Stops at column 1, so a press there does nothing.
			if (selectedIndexDurationButton > 1)
			{
				selectedIndexDurationButton--;
			}
		}

		private static void ClickLeftOn1Level()
		{
			OnShopClick(null);
		}

		/// <summary>
		/// Mirror of LeftKeyPressed: row 1 opens the boosts dialog and row 2 steps the column
		/// right.
		/// </summary>
		private static void RightKeyPressed(object[] objects)
		{
			switch (level)
			{
				case 3:
					ClickRightOnLevel3Right();
					break;
				case 2:
					ClickRightOnLevel2Right();
					break;
				case 1:
					ClickRightOnLevel1Right();
					break;
			}
		}

		private static void ClickRightOnLevel3Right()
		{
		}

		private static void ClickRightOnLevel2Right()
		{
			// Stops at column 3.
			if (selectedIndexDurationButton < 3)
			{
				selectedIndexDurationButton++;
			}
		}

		private static void ClickRightOnLevel1Right()
		{
			OnImprovementsClick(null);
		}

		/// <summary>
		/// Up and Down move the focus one row within 1 to 3. Entering row 2 from either side, or
		/// row 3 from above, puts the column back at 1; moving up to row 1 leaves it as it was.
		/// </summary>
		private static void CheckUpDownKeys()
		{
			if (IsKeyPressed(KeyCode.UpArrow) && level > 1)
			{
				level--;
				if (level == 2)
				{
					selectedIndexDurationButton = 1;
				}
			}
			if (IsKeyPressed(KeyCode.DownArrow) && level < 3)
			{
				level++;
				switch (level)
				{
					case 2:
					case 3:
						selectedIndexDurationButton = 1;
						break;
				}
			}
		}

		/// <summary>
		/// Return, keypad Enter, the Apple controller's X release or the pad's X button all call
		/// OnBuyClick, but only the two keyboard tests go through the cooldown.
		/// </summary>
		private static void CheckEnterKey()
		{
			if (IsKeyPressed(KeyCode.Return) || IsKeyPressed(KeyCode.KeypadEnter) || GameControllerApple.IsButtonXUp
				|| (JoystickGameController.IsHasKnowPads && JoystickGameController.isPressed(ControllerButtons.BUTX)))
			{
				OnBuyClick();
			}
		}

		private static void OnBuyClick()
		{
		}

		/// <summary>
		/// Counts down with unscaled time, so the cooldown still runs when Time.timeScale is zero,
		/// and clamps at 0.
		/// </summary>
		private static void UpdateTimeToPressKey()
		{
			if (timeLeftToPressKey > 0)
			{
				timeLeftToPressKey -= Time.unscaledDeltaTime;
				if (timeLeftToPressKey < 0)
				{
					timeLeftToPressKey = 0;
				}
			}
		}

		/// <summary>
		/// Merges keyboard and analog input into one press test. A connected Apple controller takes
		/// priority over other pads, and its axis must pass a dead zone of 0.05; for example, an
		/// AxisX of -0.3 counts as Left. Return and Enter come only from the keyboard, and keyboard
		/// keys count only on the frame they are released. Any accepted press restarts the
		/// cooldown, so a held stick repeats every 0.25 seconds rather than every frame.
		/// </summary>
		private static bool IsKeyPressed(KeyCode keyCode)
		{
			bool isKeyDown = false;
			if (GameControllerApple.IsConnected)
			{
				switch (keyCode)
				{
					case KeyCode.LeftArrow:
						isKeyDown = GameControllerApple.AxisX < -0.05f;
						break;
					case KeyCode.RightArrow:
						isKeyDown = GameControllerApple.AxisX > 0.05f;
						break;
					case KeyCode.UpArrow:
						isKeyDown = GameControllerApple.AxisY > 0.05f;
						break;
					case KeyCode.DownArrow:
						isKeyDown = GameControllerApple.AxisY < -0.05f;
						break;
				}
			}
			else if (JoystickGameController.IsHasKnowPads)
			{
				switch (keyCode)
				{
					case KeyCode.LeftArrow:
						isKeyDown = JoystickGameController.AxisXInMenu < -0.05f;
						break;
					case KeyCode.RightArrow:
						isKeyDown = JoystickGameController.AxisXInMenu > 0.05f;
						break;
					case KeyCode.UpArrow:
						isKeyDown = JoystickGameController.AxisYInMenu > 0.05f;
						break;
					case KeyCode.DownArrow:
						isKeyDown = JoystickGameController.AxisYInMenu < -0.05f;
						break;
				}
			}
			bool result = CanPressKey && (Input.GetKeyUp(keyCode) || isKeyDown);
			if (result)
			{
				timeLeftToPressKey = TimeBeetweenPressingKeys;
			}
			return result;
		}

		private static void DrawBuyButtons()
		{
		}

		private static void DrawDialogName()
		{
			string text = LocalizationManager.ToLocalizedString(LocalizationKey.Hangar);
			GuiMenuCommon.Draw.DrawMainTopButton(text, Back);
			GuiMenuCommon.Draw.DrawTitle(LocalizationManager.ToLocalizedString(LocalizationKey.Armament), null);
		}

		/// <summary>
		/// Draws one category icon for each ArmoryItemType value in enum order, using index as its
		/// slot. The current type is drawn selected, and a click passes the type to OnIconClick.
		/// </summary>
		private static void DrawIcons()
		{
			int index = 0;
			foreach (ArmoryItemType type in Enum.GetValues(typeof (ArmoryItemType)))
			{
				var selectedItem = ArmoryManager.GetSelectedItemForType(type);
				GuiMenuCommon.Draw.DrawIcon(
						ArmoryManager.GetImageForType(type),
						ArmoryManager.GetShortNameForType(type),
						OnIconClick,
						new object[] {type},
						index,
						5,
						currentArmoryItemType == type,
						false, true, 1f, true, 0, false, false, 0f, false, 0, false, string.Empty);
				
				// Отрисовка колличесвта для предметов с типом in world
				if (!ArmoryManager.IsDefaultItem(selectedItem))
				{
					// This figure comes from the whole category through GetCountForType, while the
					// item row in DrawPointer shows each item's own CountPurchased.
					var count = ArmoryManager.GetCountForType(type);
					GuiMenuCommon.Draw.DrawStringOnIcon(
						count.ToString(),
						null,
						OnIconClick,
						new object[] {type},
						index,
						5,
						currentArmoryItemType == type,
						false, true, 1f, true, 90, false, false, true);
				}
				index++;
			}
		}

		/// <summary>
		/// Draws the current category's items as a row of framed buttons inside a box, with a
		/// pointer texture below. The box is 148 units wide per item and is placed so it reaches
		/// past the pointer. Each item then gets a frame, a centred picture, a name and, for
		/// non-default items, a purchased count.
		/// </summary>
		private static void DrawPointer()
		{
			var tTexture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeLabelBox"];
			int itemCounter = ArmoryManager.GetItemsForType(currentArmoryItemType, true).Count;
			int armoryItemRowSize = (130 * itemCounter + (18 * itemCounter));
			// Left shift in 148-unit steps. With fewer than 6 items the box moves by category
			// index + items - 6, and a negative result means no shift. For example, 3 items in
			// category 4 give 4 + 3 - 6 = 1, so ix = 20 + 148 = 168; in category 2 they give -1
			// and ix stays 20.
			int selectedArmoryItemTypeRowIndex = (itemCounter >= 6) ? 0 : (int)currentArmoryItemType + itemCounter - 6;

			int ix = 20 + (selectedArmoryItemTypeRowIndex > 0
					? selectedArmoryItemTypeRowIndex : 0) * 148;

			Rect nearestRowRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, ix, 380, armoryItemRowSize, tTexture.height + 75, 480, 408);
			
			var pntTexture =GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeLabelPointer"];
			// The pointer moves 162 units right per category index, starting at 140.
			Rect pntTexRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 162 * (int)currentArmoryItemType + 140, 454 + tTexture.height - 2, pntTexture.width, pntTexture.height, 162 * (int)currentArmoryItemType, 408);
			
			// Slides the box right one item width at a time until its right edge is no longer left
			// of the pointer's right edge, so the box reaches past the pointer.
			while (ix + nearestRowRect.width < pntTexRect.x+pntTexRect.width)
			{
				ix += 148;
			}
			// The box is drawn at this x, and every item offset below is added to the same ix.
			nearestRowRect.x = ix;
			GUI.DrawTexture(nearestRowRect, tTexture);
			GUI.DrawTexture(pntTexRect, pntTexture);

			int rowIndex = ix + 9;
			int itemIndex = 0;
			foreach (var item in ArmoryManager.GetItemsForType(currentArmoryItemType, true))
			{
				var texture = item.ItemTexture;
				var pTexture = (item.ArmoryItem == currentArmoryItem)
						? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuCornersBold"]
						: CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuCorners"];

				const float iAlpha = 1f;

				ColorHelper.SetOpacity(iAlpha);
				// Centres the picture in a 72-high band starting at 390, using integer division;
				// for example, a 50-high texture starts at 390 + 11 = 401.
				Rect texRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, rowIndex, 390 + (72 - texture.height) / 2, texture.width, texture.height, 480, 408);
				Rect pTexRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, rowIndex, 388, 134, 76, 480, 408);

				// Gap that makes the frames fill the box less 9 on each side. Example: a 444-wide
				// box with 3 frames 134 wide gives (444 - 18 - 402) / 2 = 12; a single frame takes
				// the whole rest as its gap.
				int tIndent = Mathf.RoundToInt((nearestRowRect.width - 18f - itemCounter * pTexRect.width) / Mathf.Max(itemCounter - 1, 1));
				// Offset of an item from the box's left side: 9 plus one frame width and one gap
				// for each earlier item. With the 134 and 12 figures above, the third item (index
				// 2) starts at 9 + 146 * 2 = 301.
				float px = 9f + (tIndent + pTexRect.width) * itemIndex;

				texRect.x = ix + px;
				// Centres the picture horizontally in its frame, and the frame itself sits 2 units
				// left of the raw offset.
				texRect.x = texRect.x + (pTexRect.width - texRect.width) / 2;
				pTexRect.x = ix - 2 + px;

				GUI.DrawTexture(texRect, texture, ScaleMode.ScaleToFit);
				GUI.DrawTexture(pTexRect, pTexture);

				var args = new object[] {item.ArmoryItem, item.ArmoryItemType};
				// Clicking a frame passes the item and its type to OnSelectArmoryItemClick, which
				// makes the item current and selects it in ArmoryManager.
				ButtonHelper.Button(pTexRect, OnSelectArmoryItemClick, args);

				// Drow item name
				texRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, rowIndex, 465, Mathf.RoundToInt(pTexRect.width + tIndent), 28, 480, 408);
				// The name label is one frame plus one gap wide and is centred under its frame, so
				// neighbouring names meet edge to edge.
				texRect.x = (ix - (texRect.width - pTexRect.width) / 2) + px;

				FontHelper.SetFontSize(FontSize.Pt24);
				GUIStyle style = StyleHelper.LabelStyle;
				// The current item's name is drawn almost white and the others grey; the same
				// equality test picks the bold corner frame above.
				style.normal.textColor = item.ArmoryItem == currentArmoryItem ? ColorHelper.AlmostWhiteColor : ColorHelper.GreyColor;
				style.alignment = TextAnchor.MiddleCenter;
				LabelHelper.GuiLabel(texRect, item.NameShort.ToUpper(), style);

				// Drow item COUNT for in world items
				if (!ArmoryManager.IsDefaultItem(item.ArmoryItem))
				{
					// A 40-wide, right-aligned count in the top-left of the item's frame.
					texRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, rowIndex, 390, 40, 28, 480, 408);
					texRect.x = ix + px;
					
					FontHelper.SetFontSize(FontSize.Pt24);
					style = StyleHelper.LabelStyle;
					style.normal.textColor = ColorHelper.AlmostWhiteColor;
					style.alignment = TextAnchor.MiddleRight;
					LabelHelper.GuiLabel(texRect, item.CountPurchased.ToString(), style);
				}

				rowIndex += Mathf.RoundToInt(tIndent + pTexRect.width);
				itemIndex++;
			}
		}

		/// <summary>
		/// Draws the details window for currentArmoryItem: its name, its description and, unless it
		/// is a default item, a purchase button and a price row. The price row is laid out left to
		/// right as amount, gold or silver icon and pack size, at x+5, x+65 and x+100.
		/// </summary>
		private static void DrawSidePanel()
		{
			// Left edge of the window: 30 units scaled by the horizontal multiplier, divided by
			// the size multiplier and truncated to an int.
			int x = (int)(30f * DeviceMultipliers.HorizontalMultiplier / DeviceMultipliers.SizeMultiplier);
			Texture texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMainWindow"];
			Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, x, 60,
					310, 310);
			GUI.DrawTexture(rect, texture);

			rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, x + 5, 60,
					300, 65);
			FontHelper.SetFontSize(FontSize.Pt30);
			GUIStyle style = StyleHelper.LabelStyle;
			style.normal.textColor = ColorHelper.AlmostWhiteColor;
			style.alignment = TextAnchor.MiddleCenter;
			LabelHelper.GuiLabel(rect, ArmoryManager.GetName(currentArmoryItem).ToUpper(), style);

			rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, x + 5, 130,
					300, 160);
			FontHelper.SetFontSize(FontSize.Pt24);
			style = StyleHelper.LabelStyle;
			style.normal.textColor = ColorHelper.AlmostWhiteColor;
			style.alignment = TextAnchor.MiddleCenter;
			LabelHelper.GuiLabel(rect, ArmoryManager.GetDescription(currentArmoryItem), style);

			// Default items end the panel here, with no purchase button, price or pack size.
			if (ArmoryManager.IsDefaultItem(currentArmoryItem))
				return;

			// Buy button
			Texture buttonTexture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuCentralButton"];
			rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, x + 15, 295,
					280, 38);
			GUI.DrawTexture(rect, buttonTexture);

			FontHelper.SetFontSize(FontSize.Pt30);
			style = StyleHelper.LabelStyle;
			style.normal.textColor = ColorHelper.AlmostWhiteColor;
			style.alignment = TextAnchor.MiddleCenter;
			string text = "Purchase";
			LabelHelper.GuiLabel(rect, text, style);
			var args = new object[] { };
			// The button passes an empty array, which OnBuyArmoryItemClick forwards to both alert
			// answers. Neither handler reads it, because the purchase uses currentArmoryItem.
			ButtonHelper.Button(rect, OnBuyArmoryItemClick, args);

			rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, x + 5, 330,
					60, 35);
			FontHelper.SetFontSize(FontSize.Pt30);
			style = StyleHelper.LabelStyle;
			style.normal.textColor = ColorHelper.AlmostWhiteColor;
			style.alignment = TextAnchor.MiddleRight;
			// The price charged, with the VIP armory discount; the pack size follows the currency
			// icon, e.g. " x5".
			text = ArmoryManager.GetPriceWithDiscount(currentArmoryItem, VipStatusHelper.ArmoryDiscountInPercentages).ToString();
			LabelHelper.GuiLabel(rect, text, style);

			// Gold/Silver icon
			Texture icon = ArmoryManager.GetIsGold(currentArmoryItem)
					? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuGoldBig"]
					: CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuSilverBig"];
			rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, x + 5 + 60,
					330, 35, 35);
			GUI.DrawTexture(rect, icon);

			rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, x + 5 + 60 + 35,
					330, 60, 35);
			FontHelper.SetFontSize(FontSize.Pt30);
			style = StyleHelper.LabelStyle;
			style.normal.textColor = ColorHelper.AlmostWhiteColor;
			style.alignment = TextAnchor.MiddleLeft;
			text = " x" + ArmoryManager.GetPackSize(currentArmoryItem);
			LabelHelper.GuiLabel(rect, text, style);
		}

		#region Draw swither buttons

		/// <summary>
		/// Draws the row-1 buttons. With helicopters for sale, the shop button sits left and
		/// armament in the centre; with none, armament takes the left slot, moved by the difference
		/// of the two offset constants. Boosts is on the right in both cases. The final flag on the
		/// armament button is true only on row 1 when an Apple controller or known pad is present
		/// or the build is not for a mobile OS.
		/// </summary>
		private static void DrawTopButtons()
		{

			int x = 180;
			int y = 70;
			if (ProfileHelicopterHelper.HelicoptersForShop.Count > 0)
			{
				GuiMenuCommon.Draw.DrawTopLeftButton(x, y, LocalizationManager.ToLocalizedString(LocalizationKey.HeliShop), OnShopClick);
				GuiMenuCommon.Draw.DrawTopCentralButton(x, y, LocalizationManager.ToLocalizedString(LocalizationKey.Armament), null, true, true, ((GameControllerApple.IsConnected || !Version.IsMobileOs || JoystickGameController.IsHasKnowPads)) && level == 1);
			}
			else
			{
				int tX = x + (Consts.MainWindowRightButtonLeftOffset - Consts.MainWindowRightLeftCentralButtonLeftOffset);
				GuiMenuCommon.Draw.DrawTopLeftButton(tX, y, LocalizationManager.ToLocalizedString(LocalizationKey.Armament), null, true, true, ((GameControllerApple.IsConnected || !Version.IsMobileOs || JoystickGameController.IsHasKnowPads)) && level == 1);
			}
			GuiMenuCommon.Draw.DrawTopRightButton(x, y, LocalizationManager.ToLocalizedString(LocalizationKey.Boosts), OnImprovementsClick);
		}

		#endregion

		private static void OnBuyFreeClick(object[] objects)
		{
		}

		/// <summary>
		/// Buys currentArmoryItem with a count argument of 1 and the VIP armory discount. The item
		/// is read when OK is pressed, so whatever is shown at that moment is bought.
		/// </summary>
		private static void OnBuySuccess(object[] objects)
		{
			Logger.Log("OnBuySuccess " + currentArmoryItem);
			ArmoryManager.PurchaseItem(currentArmoryItem, 1, VipStatusHelper.ArmoryDiscountInPercentages);
		}

		private static void OnBuyRefuse(object[] objects)
		{
			Logger.Log("OnBuyRefuse " + currentArmoryItem);
		}
		
		/// <summary>
		/// Switches category and shows that category's selected item in the side panel.
		/// </summary>
		private static void OnIconClick(object[] objects)
		{
			currentArmoryItemType = (ArmoryItemType) objects[0];
			currentArmoryItem = ArmoryManager.GetSelectedItemForType(currentArmoryItemType);
		}

		private static void OnSelectArmoryItemClick(object[] objects)
		{
			currentArmoryItem = (ArmoryItem) objects[0];
			currentArmoryItemType = (ArmoryItemType) objects[1];
			ArmoryManager.SelectItem(currentArmoryItem, currentArmoryItemType);
		}

		/// <summary>
		/// Opens a confirmation alert whose OK leads to OnBuySuccess and whose Cancel leads to
		/// OnBuyRefuse, which only logs.
		/// </summary>
		private static void OnBuyArmoryItemClick(object[] objects)
		{
			AlertHelper.AddAlert("Message Header", "Buy items?", isConfirmationButNotNotification: true,
					onOkClickParam: OnBuySuccess, parametersOkParam: objects,
					onCancelClickParam: OnBuyRefuse, parametersCancelParam: objects);
		}

		private static void OnArmoryClick(object[] objects)
		{
			DialogsHelper.PopLastDialog();
			GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Armory);
		}

		/// <summary>
		/// Removes the last dialog before opening the shop; OnImprovementsClick does the same for
		/// the boosts dialog. On row 1, the left and right keys reach these two handlers.
		/// </summary>
		private static void OnShopClick(object[] objects)
		{
			DialogsHelper.PopLastDialog();
			GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Shop);
		}

		private static void OnImprovementsClick(object[] objects)
		{
			DialogsHelper.PopLastDialog();
			GuiMenuCommon.Click.OnNextDialogClick(GameDialog.UpgradeBonus);
		}
	}
}
