// Stand-in for the Amazon In-App Purchasing plugin (not available here): the store's answers, as events.
using System;
using System.Collections.Generic;

public static class AmazonIAPManager
{
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;

	internal static void RaiseItemDataRequestFinished(List<string> unavailableSkus, List<AmazonItem> availableItems)
	{
		if (itemDataRequestFinishedEvent != null)
		{
			itemDataRequestFinishedEvent(unavailableSkus, availableItems);
		}
	}

	internal static void RaisePurchaseFailed()
	{
		if (purchaseFailedEvent != null)
		{
			purchaseFailedEvent();
		}
	}

	internal static void RaisePurchaseSuccessful(AmazonReceipt receipt)
	{
		if (purchaseSuccessfulEvent != null)
		{
			purchaseSuccessfulEvent(receipt);
		}
	}
}
