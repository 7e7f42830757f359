// Stand-in for the Samsung In-App Purchase plugin (not available here): no Samsung store is reached. Answers
// come at once through the events; every purchase made by the game fails.
using System;

public static class SamsungIAP
{
	public static event Action<string> PurchaseSucceededEvent; // no purchase is ever paid
	public static event Action PurchaseFailedEvent;

	public static void Purchase(string itemId)
	{
		if (PurchaseFailedEvent != null)
		{
			PurchaseFailedEvent();
		}
	}
}
