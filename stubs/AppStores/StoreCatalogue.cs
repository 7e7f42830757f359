// Stand-in data for the app stores (not reached here): the products the StoreKit, Google Play and Amazon
// stand-ins sell, read from catalogue.txt beside this file (copied to the output as AppStores/catalogue.txt).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

internal static class StoreCatalogue
{
	internal class Item
	{
		public string Id;
		public string Title;
		public string Price;
		public string CurrencySymbol;
	}

	private static Dictionary<string, Item> items;

	/// <summary>
	/// The catalogue's products for the identifiers asked, each once, in the order asked; an identifier
	/// the catalogue lacks is left out, as a store leaves it out. The answer is logged under the store's name.
	/// </summary>
	internal static List<Item> Find(string store, IEnumerable<string> ids)
	{
		var found = new List<Item>();
		foreach (string id in ids)
		{
			Item item;
			if (!Items().TryGetValue(id, out item))
			{
				Debug.Log(store + ": no product " + id);
			}
			else if (!found.Contains(item))
			{
				Debug.Log(store + ": product " + id + ", \"" + item.Title + "\", " + item.Price + " " + item.CurrencySymbol);
				found.Add(item);
			}
		}
		return found;
	}

	private static Dictionary<string, Item> Items()
	{
		if (items == null)
		{
			items = new Dictionary<string, Item>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "AppStores", "catalogue.txt")))
			{
				string[] fields = line.Split('\t');
				if (fields.Length == 4 && !line.StartsWith("#"))
				{
					items[fields[0]] = new Item { Id = fields[0], Title = fields[1], Price = fields[2], CurrencySymbol = fields[3] };
				}
			}
		}
		return items;
	}
}
