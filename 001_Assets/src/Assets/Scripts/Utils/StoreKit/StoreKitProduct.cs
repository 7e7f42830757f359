using System;
using System.Globalization;

namespace Assets.Scripts.Utils.StoreKit
{
	/// <summary>
	/// A product of the store: its ids, what it gives and what it costs in real money.
	/// </summary>
	public class StoreKitProduct
	{
		private const string FieldSeparator = "|||";

		/// <summary>
		/// Set when the application was paused after a purchase started (the store's own window comes up
		/// then); a purchase reported without such a pause on a jailbroken device is taken for a cracker.
		/// </summary>
		public static bool IsApplicationPausedAfterProductPurchasing { get; set; }

		/// <summary>
		/// The server id (a Product value).
		/// </summary>
		public int ProductId { get; set; }

		/// <summary>
		/// The store's identifier of the product.
		/// </summary>
		public string ProductIdentifier { get; set; }

		public string Title { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// The real-money price, in CurrencySymbol.
		/// </summary>
		public float Price { get; set; }

		public string CurrencySymbol { get; set; }

		public PurchaseType Type { get; set; }

		/// <summary>
		/// The gold or silver the product gives before the bonus.
		/// </summary>
		public int MoneyToBuy { get; set; }

		/// <summary>
		/// The free bonus in percent of MoneyToBuy.
		/// </summary>
		public int BonusValue { get; set; }

		/// <summary>
		/// BonusValue as a fraction (15% as 0.15).
		/// </summary>
		public double Dicount { get; set; }

		/// <summary>
		/// MoneyToBuy with the bonus, rounded down: 1000 with a 15% bonus gives 1150.
		/// </summary>
		public int MoneyWithBonus
		{
			get { return MoneyToBuy + MoneyToBuy * BonusValue / 100; }
		}

		/// <summary>
		/// Reads a product as the native StoreKit side sends it:
		/// "identifier|||title|||description|||price|||currencySymbol" (price in invariant culture); missing
		/// fields stay empty.
		/// </summary>
		public static StoreKitProduct ProductFromString(string productString)
		{
			string[] fields = (productString ?? string.Empty).Split(new[] { FieldSeparator }, StringSplitOptions.None);
			var product = new StoreKitProduct();
			product.ProductIdentifier = fields[0];
			product.Title = fields.Length > 1 ? fields[1] : string.Empty;
			product.Description = fields.Length > 2 ? fields[2] : string.Empty;
			float price;
			if (fields.Length > 3 && float.TryParse(fields[3], NumberStyles.Float, CultureInfo.InvariantCulture, out price))
			{
				product.Price = price;
			}

			product.CurrencySymbol = fields.Length > 4 ? fields[4] : string.Empty;
			return product;
		}

		/// <summary>
		/// Starts buying the product from the platform's store; the store answers through StoreKitManager's
		/// events. False when nothing was started: a purchase is already running, the device cannot pay,
		/// or the build has no store plugin (only the iOS and Android builds have one; StoreKitManager is
		/// switched off outside mobile devices).
		/// </summary>
		public bool Purchase()
		{
			if (StoreKitManager.IsPurchaseInProcess || string.IsNullOrEmpty(ProductIdentifier) || !(Version.IsIOs || Version.IsAndroid) || !StoreKitManager.CanMakePayments)
			{
				return false;
			}

			IsApplicationPausedAfterProductPurchasing = false;
			StoreKitManager.IsPurchaseInProcess = true;
			if (Version.IsIOs)
			{
				StoreKitBinding.PurchaseProduct(ProductIdentifier, 1);
			}
			else if (Version.Device == UnityUtils.Device.Amazon_Market)
			{
				AmazonIAP.initiatePurchaseRequest(ProductIdentifier);
			}
			else if (Version.Device == UnityUtils.Device.SamsungAndroid)
			{
				SamsungIAP.Purchase(ProductIdentifier);
			}
			else
			{
				// Google Play: the inventory query for the product comes first; its answer starts the
				// purchase (StoreKitManager's queryInventorySucceededEvent handler).
				StoreKitManager.purchaseQuery = true;
				GoogleIAB.queryInventory(new[] { ProductIdentifier });
			}

			return true;
		}
	}
}
