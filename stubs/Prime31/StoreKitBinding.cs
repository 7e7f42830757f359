// Stand-in for the iOS StoreKit native binding (not available here): answers go, as from the native side,
// by message to the game object named "StoreKitManager". Products asked for are answered from the store
// catalogue (stubs/AppStores); a purchase is cancelled.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class StoreKitBinding
{
	private const string Receiver = "StoreKitManager";
	private const string ProductSeparator = "||||";
	private const string FieldSeparator = "|||";
	private static int receiptCount;

	public static bool CanMakePayments()
	{
		return true;
	}

	public static bool IsDeviceJailbroken()
	{
		return false;
	}

	/// <summary>
	/// The memory this process may still take, in megabytes.
	/// </summary>
	public static int GetFreeMemory()
	{
		long free = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes - GC.GetTotalMemory(false);
		return (int)(free / (1024 * 1024));
	}

	public static void LogEvent(string eventName)
	{
		Debug.Log("StoreKit event: " + eventName);
	}

	/// <summary>
	/// Sends "productsReceived" with one entry per distinct identifier asked for that the catalogue sells,
	/// entries joined by "||||", each "identifier|||title|||description|||price|||currencySymbol" (the
	/// catalogue's title serves as the description).
	/// </summary>
	public static void RequestProductData(string productIdentifiers)
	{
		var products = new List<string>();
		foreach (StoreCatalogue.Item item in StoreCatalogue.Find("App Store", productIdentifiers.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)))
		{
			products.Add(string.Join(FieldSeparator, new[] { item.Id, item.Title, item.Title, item.Price, item.CurrencySymbol }));
		}
		Send("productsReceived", string.Join(ProductSeparator, products.ToArray()));
	}

	/// <summary>
	/// No App Store here: every purchase ends with "productPurchaseCancelled".
	/// </summary>
	public static void PurchaseProduct(string productIdentifier, int quantity)
	{
		Send("productPurchaseCancelled", "No App Store here: the purchase of " + productIdentifier + " is cancelled");
	}

	/// <summary>
	/// Test hook (the only way a purchase pays): sends "productPurchased" with
	/// "identifier|||receipt|||quantity", as the App Store does after a paid purchase.
	/// </summary>
	public static void CompletePurchaseForTest(string productIdentifier, int quantity)
	{
		receiptCount++;
		string receipt = "stand-in-receipt-" + receiptCount.ToString(CultureInfo.InvariantCulture);
		Send("productPurchased", string.Join(FieldSeparator, new[] { productIdentifier, receipt, quantity.ToString(CultureInfo.InvariantCulture) }));
	}

	private static void Send(string method, string message)
	{
		GameObject receiver = GameObject.Find(Receiver);
		if (receiver == null)
		{
			Debug.Log("StoreKit: no active object named " + Receiver + " to receive " + method);
			return;
		}
		receiver.SendMessage(method, message);
	}
}
