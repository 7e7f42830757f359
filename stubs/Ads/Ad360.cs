// Stand-in for the Ad360 advertising plugin (not available here): the call is logged, no ad is shown.
using UnityEngine;

public static class Ad360
{
	public static void ShowAd()
	{
		Debug.Log("Ad360: ShowAd, no ad shown");
	}
}
