// Stand-in for the Prime31 Google In-App Billing plugin (not available here): no Google Play store is reached.
// Answers come at once through GoogleIABManager's events; product details come from the store catalogue
// (stubs/AppStores). The store holds only what a test hook has paid for, until it is consumed; every purchase
// made by the game fails.
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;

public static class GoogleIAB
{
	private static readonly List<GooglePurchase> Owned = new List<GooglePurchase>();
	private static int orderCount;

	public static void setAutoVerifySignatures(bool shouldVerify)
	{
		Debug.Log("Google IAB: signature verification " + (shouldVerify ? "on" : "off") + " (nothing to verify here)");
	}

	/// <summary>
	/// Answers with the purchases held and the details of each product asked for that the catalogue sells.
	/// </summary>
	public static void queryInventory(string[] skus)
	{
		var details = new List<GoogleSkuInfo>();
		foreach (StoreCatalogue.Item item in StoreCatalogue.Find("Google Play", skus))
		{
			details.Add(new GoogleSkuInfo(item.Id));
		}
		GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(Owned), details);
	}

	public static void purchaseProduct(string sku)
	{
		GoogleIABManager.RaisePurchaseFailed("No Google Play store here: the purchase of " + sku + " failed");
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase = Owned.Find(p => p.productId == sku);
		if (purchase == null)
		{
			GoogleIABManager.RaiseConsumeFailed("Item not owned: " + sku);
			return;
		}
		Owned.Remove(purchase);
		GoogleIABManager.RaiseConsumeSucceeded(purchase);
	}

	public static void consumeProducts(string[] skus)
	{
		foreach (string sku in skus)
		{
			consumeProduct(sku);
		}
	}

	/// <summary>
	/// Test hook (the only way a purchase pays): the store now holds the product, and the events of a paid
	/// purchase follow: purchaseCompleteAwaitingVerificationEvent(purchase JSON, signature), then
	/// purchaseSucceededEvent.
	/// </summary>
	public static void CompletePurchaseForTest(string sku)
	{
		orderCount++;
		string orderId = "stand-in-order-" + orderCount.ToString(CultureInfo.InvariantCulture);
		var data = new Dictionary<string, object> { { "orderId", orderId }, { "productId", sku } };
		var purchase = new GooglePurchase(data);
		Owned.Add(purchase);
		GoogleIABManager.RaisePurchaseSucceeded(purchase, JsonConvert.SerializeObject(data), "stand-in-signature");
	}
}
