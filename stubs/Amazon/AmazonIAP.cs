// Stand-in for the Amazon In-App Purchasing plugin (not available here): no Amazon store is reached. Answers
// come at once through AmazonIAPManager's events; every purchase made by the game fails.

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] items)
	{
	}

	public static void initiatePurchaseRequest(string sku)
	{
		AmazonIAPManager.RaisePurchaseFailed();
	}
}
