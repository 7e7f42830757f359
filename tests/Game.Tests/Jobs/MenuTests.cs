/*
 * Exercises the main menu, hangar, armory, bonus, profile and alert screens by clicking labels,
 * clicking fixed points and pressing keys. It then asserts on DialogsHelper.CurrentDialog, the
 * Profile.Pilot values and the records in GUI.LastPass. The private helpers read GUI.LastPass:
 * ShownAfter and ClickAbove find labels by their text, Stars and BonusBadge read textures, and
 * ScreenText builds the failure messages. Tests with a second Isolated.Run start again with
 * restart: true and assert that the bought or chosen values are still there, which checks that
 * they outlive a restart.
 */
using System.Linq;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.GuiMenu;
using Assets.Scripts.Utils.StoreKit;
using Assets.Scripts.World.Players.PilotData.FreeBonus;
using Assets.Scripts.World.Players.PilotData.VipStatus;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
	/// <summary>
	/// Has no state of its own; its static helpers only read GUI.LastPass or drive GameRun and
	/// EngineHost.
	/// </summary>
	public class MenuTests
	{
		/// <summary>A key, then the frames the menus' key repeat delay takes.</summary>
		private static void Press(KeyCode key)
		{
			// Press waits 10 frames after the key, so the next Press comes after the menus' repeat
			// delay.
			GameRun.Key(key);
			GameRun.Frames(10);
		}

		private static string ScreenText()
		{
			// Joins the screen lines with newlines; the tests use it only in failure messages, so
			// a failure shows the whole screen.
			return string.Join("\n", GameRun.Screen());
		}

		/// <summary>The text shown just after the first label showing this one.</summary>
		private static string ShownAfter(string text)
		{
			// FindIndex gives the first record with exactly this text, or -1, which the assert
			// turns into a failure that lists the screen.
			int index = GUI.LastPass.FindIndex(record => record.Text == text);
			Assert.True(index >= 0, "not on screen: " + text + "\n" + ScreenText());
			// Empty-text records after the label are skipped. For records "UPGRADE HELICOPTER",
			// "", "5,000" the result is "5,000". First throws if no text follows.
			return GUI.LastPass.Skip(index + 1).First(record => !string.IsNullOrEmpty(record.Text)).Text;
		}

		/// <summary>Clicks the cell whose name is written just under it.</summary>
		private static void ClickAbove(string text)
		{
			// FirstOrDefault returns null for a missing label, and the assert reports that along
			// with the screen.
			GuiRecord label = GUI.LastPass.FirstOrDefault(record => record.Text == text);
			Assert.True(label != null, "not on screen: " + text + "\n" + ScreenText());
			// Clicks at the label's horizontal center, 10 units above its top edge, since GUI
			// rectangles grow downwards.
			GameRun.ClickAt(label.Rect.center.x, label.Rect.y - 10);
		}

		private static int Stars()
		{
			// Counts every record drawn with the MenuStar texture; the upgrade test expects one
			// more after a purchase.
			return GUI.LastPass.Count(record => record.TextureName == "MenuStar");
		}

		private static string BonusBadge()
		{
			int index = GUI.LastPass.FindIndex(record => record.TextureName == "MenuEarnGoldBall");
			// When the MenuEarnGoldBall texture is drawn, the badge is the text of the record
			// right after it; when it is not drawn, "0" is returned.
			return index < 0 ? "0" : GUI.LastPass[index + 1].Text;
		}

		[Fact]
		public void MainMenuButtonsOpenTheirScreensByMouseAndByKeys()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				GameRun.Click("Hangar");
				Assert.Equal(GameDialog.Helicopter, DialogsHelper.CurrentDialog);
				GameRun.Click("Back");
				Assert.Equal(GameDialog.MainMenu, DialogsHelper.CurrentDialog);

				// All four drop-up entries must appear once Play is clicked, before one is chosen.
				GameRun.Click("Play");
				foreach (string dropUp in new[] { "Missions", "Local", "Online", "Player games" })
					Assert.True(GameRun.Shows(dropUp), dropUp);
				GameRun.Click("Player games");
				Assert.Equal(GameDialog.Multiplayer, DialogsHelper.CurrentDialog);
				// Escape plus 15 more frames must bring the main menu back.
				Press(KeyCode.Escape);
				GameRun.Frames(15);
				Assert.Equal(GameDialog.MainMenu, DialogsHelper.CurrentDialog);

				// From Tournaments: right to Play, up into its drop-ups, left to Player games, Enter.
				Press(KeyCode.RightArrow);
				// One step right must already show Player games; the failure message carries the
				// whole screen.
				Assert.True(GameRun.Shows("Player games"), ScreenText());
				Press(KeyCode.UpArrow);
				Press(KeyCode.LeftArrow);
				Press(KeyCode.Return);
				GameRun.Frames(15);
				Assert.Equal(GameDialog.Multiplayer, DialogsHelper.CurrentDialog);
			});
		}

		[Fact]
		public void QuitAsksFirstByMouseAndByKeys()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				GameRun.Click("Quit");
				// Quit asks before quitting, and No must close the alert.
				Assert.True(GameRun.Shows("Do you want to exit the game?"));
				GameRun.Click("No");
				Assert.False(AlertHelper.IsActive);

				// The keys go on from the button last clicked.
				Press(KeyCode.Return);
				Assert.True(AlertHelper.IsActive, ScreenText());
				Press(KeyCode.Escape);
				Assert.False(AlertHelper.IsActive);
				Assert.False(EngineHost.QuitRequested);

				// The first Enter reopens the question and the second answers it, which must set
				// QuitRequested; the earlier Escape must not have set it.
				Press(KeyCode.Return);
				Press(KeyCode.Return);
				Assert.True(EngineHost.QuitRequested);
			});
		}

		[Fact]
		public void WithTournamentsOffTheirButtonOffersTheOtherGameThenOpensThePanel()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// Tournaments are switched off after the menu is up, so the next click takes the
				// disabled path.
				Options.TournamentsEnabled = false;
				GameRun.Click("Tournaments");
				Assert.True(GameRun.Shows("Combat Copters"), ScreenText());
				GameRun.Click("No");
				// Answering No to the offer must still open the tournament panel, found by the
				// object name in TournamentTests.Info.
				Assert.NotNull(GameObject.Find(TournamentTests.Info));
			});
		}

		[Fact]
		public void ARefusedTutorialOfferIsNotMadeAgain()
		{
			Isolated.Run(() =>
			{
				GameRun.Start();
				GameRun.Click("No");
			});
			Isolated.Run(() =>
			{
				// The first run answered the tutorial offer with No. This restarted run must not
				// show the offer again.
				GameRun.Start(restart: true);
				Assert.False(GameRun.Shows("Would you like to fly the training mission first?"));
			});
		}

		[Fact]
		public void RepairRepairsAWornHelicopter()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// Before any wear is set, no Repair button may show.
				Assert.False(GameRun.Shows("Repair"));
				// Wear 0.5 makes the helicopter worn, and one frame lets the menu draw the Wear
				// line. Money and RepairCost are read now for the sum checked below.
				Profile.Pilot.Helicopter.Wear = 0.5f;
				int money = Profile.Pilot.Money;
				int cost = Profile.Pilot.Helicopter.RepairCost;
				GameRun.Frames(1);
				Assert.True(GameRun.Shows("Wear"));

				GameRun.Click("Repair");
				GameRun.Click("Yes");
				// After Yes, Wear must be back at 1, the cost taken once and the button gone.
				Assert.Equal(1f, Profile.Pilot.Helicopter.Wear);
				Assert.Equal(money - cost, Profile.Pilot.Money);
				Assert.False(GameRun.Shows("Repair"));
			});
		}

		[Fact]
		public void AnUpgradeIsChosenByTheFirstClickAndBoughtByTheSecond()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				GameRun.Click("Hangar");
				Assert.True(GameRun.Shows("MD 500") && GameRun.Shows("Speed") && GameRun.Shows("Wear"));
				int money = Profile.Pilot.Money;
				int stars = Stars();

				// The click at this fixed point must bring up an UPGRADE HELICOPTER label followed
				// by the price. Commas are removed, so "5,000" parses as 5000.
				GameRun.ClickAt(80, 578);
				int price = int.Parse(ShownAfter("UPGRADE HELICOPTER").Replace(",", ""));
				// The first click on this point only chooses the upgrade: money is unchanged and
				// BUY shows. The second click on the same point buys it.
				GameRun.ClickAt(94, 426);
				Assert.Equal(money, Profile.Pilot.Money);
				Assert.True(GameRun.Shows("BUY"));
				GameRun.ClickAt(94, 426);

				Assert.Equal(money - price, Profile.Pilot.Money);
				Assert.Equal(HelicopterUpgradeLevel.Level1, Profile.Pilot.Helicopter.GetUpgradeLevel(HelicopterUpgradeType.Speed));
				// One more MenuStar must be drawn after the purchase.
				Assert.Equal(stars + 1, Stars());
			});
			Isolated.Run(() =>
			{
				// After the restart the Speed upgrade must still be Level1.
				GameRun.Start(restart: true);
				Assert.Equal(HelicopterUpgradeLevel.Level1, Profile.Pilot.Helicopter.GetUpgradeLevel(HelicopterUpgradeType.Speed));
			});
		}

		[Fact]
		public void WithoutEnoughMoneyAnUpgradeGivesTheMessageAndChangesNothing()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				GameRun.Click("Hangar");
				// Money is set to 100 after the hangar opens. The message's "4900 more Silver"
				// means a price of 5000 (100 + 4900).
				Profile.Pilot.Money = 100;
				GameRun.ClickAt(80, 578);
				GameRun.ClickAt(94, 426);
				GameRun.ClickAt(94, 426);

				Assert.True(GameRun.Shows("You need 4900 more Silver. Do you want to top up?"), ScreenText());
				Assert.Equal(100, Profile.Pilot.Money);
				// Speed must stay WithoutUpgrade and money must stay at 100.
				Assert.Equal(HelicopterUpgradeLevel.WithoutUpgrade, Profile.Pilot.Helicopter.GetUpgradeLevel(HelicopterUpgradeType.Speed));
			});
		}

		[Fact]
		public void HangarArmoryItemsAreSelectedOrBoughtByThePackWithTheVipDiscount()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// A 30-day VIP status should give a positive armory discount, and the balances are
				// set high before the hangar opens.
				Profile.Pilot.VipStatus = VipStatusBase.GetInstance(Product.Vip30Days);
				Profile.Pilot.Money = 1000000;
				Profile.Pilot.Gold = 1000;
				GameRun.Click("Hangar");
				GameRun.ClickAt(400, 578);
				int discount = VipStatusHelper.ArmoryDiscountInPercentages;
				int price = ArmoryManager.GetPriceWithDiscount(ArmoryItem.GunFire, discount);
				// The discounted price must be below the plain price, so the purchase check below
				// can only pass with the discount applied.
				Assert.True(discount > 0 && price < ArmoryManager.GetPrice(ArmoryItem.GunFire));
				bool isGold = ArmoryManager.GetIsGold(ArmoryItem.GunFire);
				// GetIsGold decides whether gold or silver is the balance compared after the
				// purchase.
				int before = isGold ? Profile.Pilot.Gold : Profile.Pilot.Money;

				// The first ClickAbove leaves GunDefault selected. The second buys one pack at the
				// discounted price and selects the item.
				ClickAbove("INCENDIARY");
				Assert.Equal(ArmoryItem.GunDefault, ArmoryManager.SelectedGun);
				ClickAbove("INCENDIARY");
				Assert.Equal(before - price, isGold ? Profile.Pilot.Gold : Profile.Pilot.Money);
				Assert.Equal(ArmoryManager.GetPackSize(ArmoryItem.GunFire), ArmoryManager.GetCount(ArmoryItem.GunFire));
				Assert.Equal(ArmoryItem.GunFire, ArmoryManager.SelectedGun);

				// After the purchase, STANDARD and INCENDIARY only switch the selection, since the
				// pack is already owned.
				ClickAbove("STANDARD");
				Assert.Equal(ArmoryItem.GunDefault, ArmoryManager.SelectedGun);
				ClickAbove("INCENDIARY");
				Assert.Equal(ArmoryItem.GunFire, ArmoryManager.SelectedGun);
			});
			Isolated.Run(() =>
			{
				// After the restart, both the pack count and the selection must be unchanged.
				GameRun.Start(restart: true);
				Assert.Equal(ArmoryManager.GetPackSize(ArmoryItem.GunFire), ArmoryManager.GetCount(ArmoryItem.GunFire));
				Assert.Equal(ArmoryItem.GunFire, ArmoryManager.SelectedGun);
			});
		}

		[Fact]
		public void SkinsAreEquippedWhenOwnedAndBoughtForGold()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				Profile.Pilot.Gold = 200;
				GameRun.Click("Hangar");
				GameRun.ClickAt(880, 578);
				// Choosing Camouflage alone costs nothing. Buy then takes 50 gold (200 to 150) and
				// equips the skin, and Stock goes back to Default.
				GameRun.Click("Camouflage");
				Assert.Equal(200, Profile.Pilot.Gold);
				GameRun.Click("Buy");

				Assert.Equal(150, Profile.Pilot.Gold);
				Assert.Equal(Skin.Camouflage, Profile.Pilot.Helicopter.SelectedSkin);
				GameRun.ClickAt(880, 578);
				GameRun.Click("Stock");
				Assert.Equal(Skin.Default, Profile.Pilot.Helicopter.SelectedSkin);
			});
		}

		[Fact]
		public void StickersAreEquippedWhenOwnedAndBoughtForGoldAndTheLastOneCanBeReached()
		{
			Isolated.Run(() =>
			{
				// Seven stickers are added before the game starts, and the last one must be off
				// screen until the list is scrolled.
				for (int i = 1; i <= 7; i++)
					GameServerStandIn.AddSticker("{\"Name\":\"Sticker " + i + "\",\"orderNumber\":" + i + ",\"stringPreviewBase64\":\"AAAA\"}");
				GameRun.StartAtMainMenu();
				Profile.Pilot.Gold = 150;
				GameRun.Click("Hangar");
				GameRun.ClickAt(880, 578);

				// Two clicks buy Sticker 1 for 100 gold (150 to 50) and equip it, and its id joins
				// StickersId.
				ClickAbove("Sticker 1");
				ClickAbove("Sticker 1");
				Assert.Equal(50, Profile.Pilot.Gold);
				int bought = Profile.Pilot.Helicopter.StickerId;
				Assert.Contains(bought, Profile.Pilot.StickersId);
				// With 50 gold left, Sticker 2 is not bought: gold is unchanged and the top-up
				// message asks for 50 more.
				ClickAbove("Sticker 2");
				ClickAbove("Sticker 2");
				Assert.Equal(50, Profile.Pilot.Gold);
				Assert.True(GameRun.Shows("You need 50 more Gold. Do you want to top up?"), ScreenText());
				GameRun.Click("No");
				// After No, clicking the owned Sticker 1 must leave it as the equipped sticker.
				ClickAbove("Sticker 1");
				Assert.Equal(bought, Profile.Pilot.Helicopter.StickerId);

				Assert.False(GameRun.Shows("Sticker 7"));
				// The click at this point comes before the wheel. The wheel value is set for one
				// frame and then put back to 0, so it acts for a single frame.
				GameRun.ClickAt(115, 300);
				EngineHost.SetAxis("Mouse ScrollWheel", -10f);
				GameRun.Frames(1);
				EngineHost.SetAxis("Mouse ScrollWheel", 0f);
				GameRun.Frames(1);
				Assert.True(GameRun.Shows("Sticker 7"), ScreenText());
			});
		}

		[Fact]
		public void WithTwoHelicoptersTheArrowsSwitchBetweenThem()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// The Mi24 is bought, but the hangar must still open on the Md500.
				ProfileHelicopterHelper.BuyHelicopter(HelicopterModelType.Mi24, false, true);
				GameRun.Click("Hangar");
				Assert.Equal(HelicopterModelType.Md500, Profile.Pilot.HelicopterModelType);

				// The last record drawn with the right arrow texture is clicked at its center and
				// must switch to the Mi24; the left arrow switches back.
				GuiRecord arrow = GUI.LastPass.Last(record => record.TextureName == "MenuRightArrow");
				GameRun.ClickAt(arrow.Rect.center.x, arrow.Rect.center.y);
				Assert.Equal(HelicopterModelType.Mi24, Profile.Pilot.HelicopterModelType);
				arrow = GUI.LastPass.Last(record => record.TextureName == "MenuLeftArrow");
				GameRun.ClickAt(arrow.Rect.center.x, arrow.Rect.center.y);
				Assert.Equal(HelicopterModelType.Md500, Profile.Pilot.HelicopterModelType);
			});
		}

		[Fact]
		public void TheHangarByKeys()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				GameRun.Click("Hangar");
				int money = Profile.Pilot.Money;

				// Down arrow must move the focus to a place where FLARES shows.
				Press(KeyCode.DownArrow);
				Assert.True(GameRun.Shows("FLARES"), ScreenText());
				// The Enter that closes the info overlay buys nothing.
				GameRun.Click("Info");
				// Enter here closes the info overlay: Missiles must be gone and money unchanged.
				Press(KeyCode.Return);
				Assert.False(GameRun.Shows("Missiles"), ScreenText());
				Assert.Equal(money, Profile.Pilot.Money);
				// Two steps right must show both INCENDIARY and STANDARD BULLETS, and the price is
				// read from the upgrade label on screen.
				Press(KeyCode.RightArrow);
				Press(KeyCode.RightArrow);
				Assert.True(GameRun.Shows("INCENDIARY") && GameRun.Shows("STANDARD BULLETS"), ScreenText());
				int price = int.Parse(ShownAfter("UPGRADE HELICOPTER").Replace(",", ""));
				// Enter buys the Bullet upgrade to Level1 for that price. With money cut to 100,
				// the next Enter only brings the top-up message and the level stays.
				Press(KeyCode.Return);
				Assert.Equal(HelicopterUpgradeLevel.Level1, Profile.Pilot.Helicopter.GetUpgradeLevel(HelicopterUpgradeType.Bullet));
				Assert.Equal(money - price, Profile.Pilot.Money);
				Profile.Pilot.Money = 100;
				Press(KeyCode.Return);
				Assert.Contains(GameRun.Screen(), line => line.Contains("more Silver"));
				Assert.Equal(HelicopterUpgradeLevel.Level1, Profile.Pilot.Helicopter.GetUpgradeLevel(HelicopterUpgradeType.Bullet));
				// The first Escape closes the message and the second leaves the hangar.
				Press(KeyCode.Escape);

				Press(KeyCode.Escape);
				GameRun.Frames(15);
				Assert.Equal(GameDialog.MainMenu, DialogsHelper.CurrentDialog);
			});
		}

		[Fact]
		public void TheHangarsInfoShowsTheModelsDataUntilBack()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				GameRun.Click("Hangar");
				GameRun.Click("Info");
				// The info overlay must show Missiles, a "+24" value and the rank line. Back
				// returns to the hangar itself, not the main menu.
				Assert.True(GameRun.Shows("Missiles") && GameRun.Shows("+24"), ScreenText());
				Assert.Contains(GameRun.Screen(), line => line.Contains("This helicopter opens at the rank of"));
				GameRun.Click("Back");
				Assert.Equal(GameDialog.Helicopter, DialogsHelper.CurrentDialog);
				Assert.True(GameRun.Shows("Wear"));
			});
		}

		[Fact]
		public void TheHangarsEnterOnRepairAsksFirst()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// A Mi24 is bought and the current helicopter is worn to 0.5 before the hangar
				// opens.
				ProfileHelicopterHelper.BuyHelicopter(HelicopterModelType.Mi24, false, true);
				Profile.Pilot.Helicopter.Wear = 0.5f;
				GameRun.Click("Hangar");
				Press(KeyCode.DownArrow);
				Press(KeyCode.Return);
				// Down then Enter only asks the question, so wear must stay 0.5 until the second
				// Enter confirms it.
				Assert.True(GameRun.Shows("Are you sure?"), ScreenText());
				Assert.Equal(0.5f, Profile.Pilot.Helicopter.Wear);
				Press(KeyCode.Return);
				Assert.Equal(1f, Profile.Pilot.Helicopter.Wear);
			});
		}

		[Fact]
		public void TheArmamentButtonOpensTheArmoryWhereItemsAreBoughtAfterAConfirmation()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				Profile.Pilot.VipStatus = VipStatusBase.GetInstance(Product.Vip30Days);
				Profile.Pilot.Money = 1000000;
				Profile.Pilot.Gold = 1000;
				GameRun.Click("Hangar");
				GameRun.Click("Armament");
				Assert.Equal(GameDialog.Armory, DialogsHelper.CurrentDialog);

				// After the click at this fixed point, STANDARD ROCKETS must show. INCENDIARY then
				// selects RocketFire, and the price after Purchase must be the VIP-discounted one.
				GameRun.ClickAt(320, 578);
				Assert.True(GameRun.Shows("STANDARD ROCKETS"), ScreenText());
				ClickAbove("INCENDIARY");
				Assert.Equal(ArmoryItem.RocketFire, ArmoryManager.SelectedRocket);
				int price = ArmoryManager.GetPriceWithDiscount(ArmoryItem.RocketFire, VipStatusHelper.ArmoryDiscountInPercentages);
				Assert.Equal(price.ToString(), ShownAfter("Purchase"));
				bool isGold = ArmoryManager.GetIsGold(ArmoryItem.RocketFire);
				int before = isGold ? Profile.Pilot.Gold : Profile.Pilot.Money;

				GameRun.Click("Purchase");
				// No must leave the count at 0; Yes must take the price once and add one pack.
				GameRun.Click("No");
				Assert.Equal(0, ArmoryManager.GetCount(ArmoryItem.RocketFire));
				GameRun.Click("Purchase");
				GameRun.Click("Yes");
				Assert.Equal(before - price, isGold ? Profile.Pilot.Gold : Profile.Pilot.Money);
				Assert.Equal(ArmoryManager.GetPackSize(ArmoryItem.RocketFire), ArmoryManager.GetCount(ArmoryItem.RocketFire));

				// Short of money, the Yes raises the top-up offer, whose Yes leaves the player here.
				Profile.Pilot.Money = 0;
				Profile.Pilot.Gold = 0;
				GameRun.Click("Purchase");
				GameRun.Click("Yes");
				Assert.True(GameRun.Shows("Notification"), ScreenText());
				GameRun.Click("Yes");
				// The top-up Yes must leave the Armory dialog open, and Hangar must then lead to
				// the helicopter dialog.
				Assert.Equal(GameDialog.Armory, DialogsHelper.CurrentDialog);

				GameRun.Click("Hangar");
				Assert.Equal(GameDialog.Helicopter, DialogsHelper.CurrentDialog);
			});
		}

		[Fact]
		public void TheDailyBonusIsPaidOnceADayAndMovesOnWithTheServersDate()
		{
			Isolated.Run(() =>
			{
				GameRun.Start();
				// No answers the tutorial offer. Thirty frames later the daily bonus must be up
				// and the menu logo not drawn.
				GameRun.Click("No");
				GameRun.Frames(30);
				Assert.True(GameRun.Shows("Take today's bonus!"), ScreenText());
				Assert.DoesNotContain(GUI.LastPass, record => record.TextureName == "MenuLogo");
				int money = Profile.Pilot.Money;
				// Two clicks on DAY 1 must raise money by 3000 in all, so the bonus is paid once.
				GameRun.Click("DAY 1");
				GameRun.Click("DAY 1");
				Assert.Equal(money + 3000, Profile.Pilot.Money);
				Assert.True(GameRun.Shows("You got 3,000 Silver"));
			});
			Isolated.Run(() =>
			{
				// A restart in the same period must go straight to the main menu. BonusNextDate is
				// then set to now, so the next start finds the bonus due.
				GameRun.Start(restart: true);
				GameRun.Frames(30);
				Assert.Equal(GameDialog.MainMenu, DialogsHelper.CurrentDialog);
				Profile.Pilot.BonusNextDate = System.DateTime.Now;
			});
			Isolated.Run(() =>
			{
				GameRun.Start(restart: true);
				GameRun.Frames(30);
				int money = Profile.Pilot.Money;
				// The next start must pay DAY 2, which is 10000.
				GameRun.Click("DAY 2");
				Assert.Equal(money + 10000, Profile.Pilot.Money);
			});
		}

		[Fact]
		public void AFreeBonusIsCountedOnTheBonusButtonOnceEarnedAndPaidOnce()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// One bonus must be pending at the start. Ten crashes earn one more, and after the
				// visit to the hangar and back the badge must read 2.
				Assert.Equal("1", BonusBadge());
				Profile.Pilot.Crashes = 10;
				GameRun.Click("Hangar");
				GameRun.Click("Back");
				Assert.Equal("2", BonusBadge());

				// Taken on the Bonus page's list (its tab, then the bonus's own button), once.
				int money = Profile.Pilot.Money;
				GameRun.Click("Bonus");
				GameRun.Click("Bonus");
				// The page must show Crash pilot at "10 / 10". The next two Bonus clicks take it
				// for 50000 and mark it taken, and the badge then drops back to 1.
				Assert.True(GameRun.Shows("Crash pilot") && GameRun.Shows("10 / 10"), ScreenText());
				GameRun.Click("Bonus");
				GameRun.Click("Bonus");
				Assert.Equal(money + 50000, Profile.Pilot.Money);
				Assert.True(FreeBonusHelper.IsBonusTaken(FreeBonus.Crashes));
				GameRun.Click("Back");
				Assert.Equal("1", BonusBadge());
			});
		}

		[Fact]
		public void AChosenAvatarIsKept()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				GameRun.Click("Profile");
				// The avatar drawn with texture a3 is clicked. Avatar 3 must be kept, the main
				// menu must return, and after the restart the avatar must still be 3.
				GuiRecord avatar = GUI.LastPass.First(record => record.TextureName == "a3");
				GameRun.ClickAt(avatar.Rect.center.x, avatar.Rect.center.y);
				Assert.Equal(3, Profile.Pilot.Avatar);
				Assert.Equal(GameDialog.MainMenu, DialogsHelper.CurrentDialog);
			});
			Isolated.Run(() =>
			{
				GameRun.Start(restart: true);
				Assert.Equal(3, Profile.Pilot.Avatar);
			});
		}

		[Fact]
		public void NotificationsHideAfterTheirTimeOrWhenAnsweredByMouseEscapeOrEnter()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu();
				// A timed notification of 2 seconds must still be up after 45 frames and gone 30
				// frames later.
				AlertHelper.AddNotification("Hello", true, 2f);
				GameRun.Frames(45);
				Assert.True(GameRun.Shows("Hello"));
				GameRun.Frames(30);
				Assert.False(AlertHelper.IsActive);

				// Each notification without a time must be hidden by one answer: a click anywhere,
				// Escape, or Enter.
				AlertHelper.AddNotification("Hello");
				GameRun.ClickAt(100, 100);
				Assert.False(AlertHelper.IsActive);
				AlertHelper.AddNotification("Hello");
				Press(KeyCode.Escape);
				Assert.False(AlertHelper.IsActive);
				AlertHelper.AddNotification("Hello");
				Press(KeyCode.Return);
				Assert.False(AlertHelper.IsActive);

				// The answers must open nothing else: the main menu stays and no GuiTournamentMain
				// exists.
				GameRun.Frames(30);
				Assert.Equal(GameDialog.MainMenu, DialogsHelper.CurrentDialog);
				Assert.Null(Object.FindObjectOfType<GuiTournamentMain>());
			});
		}
	}
}
