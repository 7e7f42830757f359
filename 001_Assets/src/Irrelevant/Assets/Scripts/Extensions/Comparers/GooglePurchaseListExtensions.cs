using System.Collections.Generic;
using System.Linq;

namespace Irrelevant.Assets.Scripts.Extensions.Comparers
{
	/// <summary>
	/// The queue of Google purchases waiting to be consumed, compared by product id.
	/// </summary>
	public static class GooglePurchaseListExtensions
	{
		public static void RemoveSku(this List<GooglePurchase> purchases, string productId)
		{
			int index = purchases.FindIndex(purchase => purchase.productId == productId);
			if (index >= 0)
				purchases.RemoveAt(index);
		}

		public static string[] ToSkusArray(this List<GooglePurchase> purchases)
		{
			return purchases.Select(purchase => purchase.productId).ToArray();
		}
	}
}
