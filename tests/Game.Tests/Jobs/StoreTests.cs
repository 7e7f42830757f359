/*
 * Checks in-app purchases on each platform's store. It covers the product list loaded from the
 * server, purchases completed through the test hooks of StoreKitBinding and GoogleIAB, what they
 * credit to the profile and what reaches the server's money log. On Android, the licence check
 * turns payments off, and a credit that cannot be verified is taken back, both right away and from
 * receipts left on disk at the next start. Tests that need a second start use two Isolated.Run
 * calls, and the second run sees the profile and files the first one left on disk.
 */
using System.IO;
using System.Linq;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.Utils.StoreKit;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
	public class StoreTests
	{
		// The server's price list (its data file): a gold pack (100 + 10%), a silver pack, the UH-60 and the 3-day VIP.
		private const string IosUh60 = "com.chaosarenagamedefault.uh60";
		private const string GoogleGold = "com.lorrobexdefault.gold1buy_unmng";

		[Fact]
		public void ProductsLoadAndOnlyAPaidPurchaseCredits()
		{
			Isolated.Run(() =>
			{
				GameRun.StartAtMainMenu("IPhonePlayer");
				// The product list loaded at start maps each store identifier to the game's
				// product enum.
				StoreKitProduct uh60 = StoreKitManager.StoreKitProducts.Single(p => p.ProductIdentifier == IosUh60);
				Assert.Equal((int)Product.HelicopterUh60, uh60.ProductId);
				// Tournament 3 requires the UH-60, so its screen offers to buy it.
				TournamentTests.Open(3);

				GameRun.ClickNgui(TournamentTests.Info + "/Button Buy Helicopter");
				GameRun.ClickNgui(TournamentTests.Message + "/Button Yes");
				Assert.False(GameObject.Find(TournamentTests.Info + "/Button Buy Helicopter").GetComponent<UIButton>().isEnabled); // started
				Assert.False(StoreKitManager.IsPurchaseInProcess); // and cancelled
				Assert.False(ProfileHelicopterHelper.HasHelicopter(HelicopterModelType.Uh60));

				// Only a completed payment hands over the helicopter.
				StoreKitBinding.CompletePurchaseForTest(IosUh60, 1);
				Assert.True(ProfileHelicopterHelper.HasHelicopter(HelicopterModelType.Uh60));

				int gold = Profile.Pilot.Gold;
				StoreKitBinding.CompletePurchaseForTest(StoreKitManager.StoreKitProducts.Single(p => p.ProductId == (int)Product.OneGoldPosition).ProductIdentifier, 1);
				Assert.Equal(gold + 110, Profile.Pilot.Gold); // the server's pack: 100 and its 10% bonus
			});
		}

		[Fact]
		public void AVipPurchaseExtendsTheStatusAndPaysItsBonusesWhichAreLogged()
		{
			Isolated.Run(() =>
			{
				GameRun.Start("IPhonePlayer");
				int silver = Profile.Pilot.Money;

				// A 3-day VIP purchase grants the status and pays its silver bonus, and the money
				// log records the item.
				StoreKitBinding.CompletePurchaseForTest("com.chaosarenagamedefault.vip3", 1);

				Assert.True(Profile.Pilot.HasVipStatus);
				Assert.Equal(3, Profile.Pilot.VipStatus.Days);
				Assert.Equal(silver + Profile.Pilot.VipStatus.SilverBonus, Profile.Pilot.Money);
				Assert.Contains(JArray.Parse(GameServerStandIn.GetMoneyLogJson()), r => (string)r["Item"] == "com.chaosarenagamedefault.vip3");
			});
		}

		[Fact]
		public void OnGooglePlayTheLicenceCheckKeepsPaymentsOffAndAnUnverifiedPurchaseIsTakenBack()
		{
			Isolated.Run(() =>
			{
				// The first start only answers No to the prompt it shows, so the second start
				// begins from what the first left behind.
				GameRun.Start("Android");
				GameRun.Click("No");
			});
			Isolated.Run(() =>
			{
				GameRun.Start("Android", true);
				Assert.True(GameRun.Shows("This copy of the game is not licensed, so purchases are switched off."));
				Assert.False(StoreKitManager.StoreKitProducts.First().Purchase());

				int gold = Profile.Pilot.Gold;
				// The purchase is credited and then reversed: the money log holds 110 and then
				// -110 for the item, and the gold ends where it started.
				GoogleIAB.CompletePurchaseForTest(GoogleGold);

				Assert.Equal(gold, Profile.Pilot.Gold);
				JToken[] log = JArray.Parse(GameServerStandIn.GetMoneyLogJson()).Where(r => (string)r["Item"] == GoogleGold).ToArray();
				Assert.Equal(new[] { 110, -110 }, log.Select(r => (int)r["Amount"]));
				// The notice about the reversal shows two frames later.
				GameRun.Frames(2);
				Assert.True(GameRun.Shows("Your purchase could not be verified and has been taken back."));
			});
		}

		[Fact]
		public void TheAmazonEditionSellsUnderItsOwnIdsAndTheLicenceCheckKeepsPaymentsOff()
		{
			Isolated.Run(() =>
			{
				GameRun.Start("Android", false, "Amazon");
				StoreKitProduct gold = StoreKitManager.StoreKitProducts.First(p => p.ProductId == (int)Product.OneGoldPosition);
				Assert.Equal("com.chaosTregular.gold1buy_unmng", gold.ProductIdentifier);
				Assert.False(gold.Purchase());
			});
		}

		[Fact]
		public void ReceiptsKeptOnDiskAreCheckedAtTheNextStart()
		{
			Isolated.Run(() =>
			{
				GameRun.Start("Android");
				// 1000 gold is stored so the change the receipts make at the next start can be
				// seen.
				Profile.Pilot.Gold = 1000;
				PlayerProfileHelper.StoreProfile(false);
				string folder = NetworkManager.GetRecieptDirectoryFullPath();
				// Two receipts for the same gold pack; the server knows only the first one as
				// paid.
				File.WriteAllText(Path.Combine(folder, "a"), "{\"Receipt\":\"paid\",\"ProductId\":\"" + GoogleGold + "\"}");
				File.WriteAllText(Path.Combine(folder, "b"), "{\"Receipt\":\"forged\",\"ProductId\":\"" + GoogleGold + "\"}");
			});
			Isolated.Run(() =>
			{
				GameServerStandIn.AddPaidReceipt("paid");
				GameRun.Start("Android", true);

				// Only the forged receipt changes the gold, taking its 110 back: 1000 - 110 = 890.
				// The paid receipt adds nothing, and both files are removed once they are checked.
				Assert.Equal(1000 - 110, Profile.Pilot.Gold);
				Assert.Empty(Directory.GetFiles(NetworkManager.GetRecieptDirectoryFullPath()));
			});
		}
	}
}
