// Stand-in for the Amazon In-App Purchasing plugin (not available here): the store's answers, as events.
using System;

public static class AmazonIAPManager
{
	public static event Action purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent; // no purchase is ever paid

	internal static void RaisePurchaseFailed()
	{
		if (purchaseFailedEvent != null)
		{
			purchaseFailedEvent();
		}
	}
}
