// Stand-in for the Amazon In-App Purchasing plugin (not available here): no Amazon store is reached. Answers
// come at once through AmazonIAPManager's events; every purchase made by the game fails.
using System.Collections.Generic;
using System.Globalization;

public static class AmazonIAP
{
	private const string StandInPrice = "$0.99";
	private static int tokenCount;

	/// <summary>
	/// Answers with every product asked for (title = sku) and none unavailable.
	/// </summary>
	public static void initiateItemDataRequest(string[] items)
	{
		var available = new List<AmazonItem>();
		foreach (string sku in items)
		{
			if (!string.IsNullOrEmpty(sku))
			{
				available.Add(new AmazonItem(sku, sku, StandInPrice));
			}
		}
		AmazonIAPManager.RaiseItemDataRequestFinished(new List<string>(), available);
	}

	public static void initiatePurchaseRequest(string sku)
	{
		AmazonIAPManager.RaisePurchaseFailed();
	}

	/// <summary>
	/// Test hook (the only way a purchase pays): raises purchaseSuccessfulEvent with a receipt for the sku.
	/// </summary>
	public static void CompletePurchaseForTest(string sku)
	{
		tokenCount++;
		AmazonIAPManager.RaisePurchaseSuccessful(new AmazonReceipt(sku, "stand-in-token-" + tokenCount.ToString(CultureInfo.InvariantCulture)));
	}
}
