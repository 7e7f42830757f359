// Stand-in for the Facebook sharing helper (not available here): nobody is signed in, so nothing is posted
// and the round result never counts as shared.
using UnityEngine;

public static class FacebookHelper
{
	public static bool RoundResultWasSharedOnFacebook
	{
		get { return false; }
	}

	public static void ClearShareFlags()
	{
	}

	public static void ShareRoundResultOnFacebook()
	{
		Debug.Log("Facebook: not signed in, the round result is not posted");
	}
}
