// Stand-in for the Amazon In-App Purchasing plugin (not available here): no Amazon store is reached. Answers
// come at once: item data from the store catalogue (stubs/AppStores), logged, as the game listens for none;
// every purchase made by the game fails, through AmazonIAPManager's events.

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] items)
	{
		StoreCatalogue.Find("Amazon", items);
	}

	public static void initiatePurchaseRequest(string sku)
	{
		AmazonIAPManager.RaisePurchaseFailed();
	}
}
