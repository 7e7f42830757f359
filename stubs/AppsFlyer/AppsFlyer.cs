// Stand-in for the AppsFlyer attribution plugin (not available here): events are logged, nothing is sent.
using System.Globalization;
using UnityEngine;

public static class AppsFlyer
{
	private static string currencyCode = "USD";

	public static void setCurrencyCode(string code)
	{
		currencyCode = code;
	}

	/// <summary>
	/// The ISO 4217 code of the region whose currency symbol this is, e.g. "€" gives "EUR"; a symbol no
	/// region uses is given back as it is.
	/// </summary>
	public static string getCurrencyCode(string symbol)
	{
		foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
		{
			if (culture.Name.Length == 0)
			{
				continue;
			}
			RegionInfo region = new RegionInfo(culture.Name);
			if (region.CurrencySymbol == symbol)
			{
				return region.ISOCurrencySymbol;
			}
		}
		return symbol;
	}

	public static void trackEvent(string eventName, string eventValue)
	{
		Debug.Log(string.Format("AppsFlyer event: {0} = {1} {2}", eventName, eventValue, currencyCode));
	}
}
