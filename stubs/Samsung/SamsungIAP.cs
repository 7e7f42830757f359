// Stand-in for the Samsung In-App Purchase plugin (not available here): no Samsung store is reached. Answers
// come at once through the events; every purchase made by the game fails.
using System;

public static class SamsungIAP
{
	public static event Action<string> PurchaseSucceededEvent;
	public static event Action PurchaseFailedEvent;

	public static void Purchase(string itemId)
	{
		if (PurchaseFailedEvent != null)
		{
			PurchaseFailedEvent();
		}
	}

	/// <summary>
	/// Test hook (the only way a purchase pays): raises PurchaseSucceededEvent with the item id.
	/// </summary>
	public static void CompletePurchaseForTest(string itemId)
	{
		if (PurchaseSucceededEvent != null)
		{
			PurchaseSucceededEvent(itemId);
		}
	}
}
