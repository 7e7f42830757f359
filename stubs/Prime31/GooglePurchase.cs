// Stand-in for the Prime31 Google In-App Billing plugin (not available here): one purchase the store holds.
using System.Collections.Generic;

public class GooglePurchase
{
	public string productId;
	public string orderId;

	public GooglePurchase(Dictionary<string, object> values)
	{
		productId = Read(values, "productId");
		orderId = Read(values, "orderId");
	}

	private static string Read(Dictionary<string, object> values, string key)
	{
		object value;
		return values.TryGetValue(key, out value) && value != null ? value.ToString() : null;
	}
}
