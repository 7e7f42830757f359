// Stand-in for the Facebook sharing helper (not available here): nobody is signed in, so nothing is posted
// and the round result never counts as shared.
using UnityEngine;

public static class FacebookHelper
{
	private static bool roundResultWasSharedOnFacebook;

	public static bool RoundResultWasSharedOnFacebook
	{
		get { return roundResultWasSharedOnFacebook; }
	}

	public static void ClearShareFlags()
	{
		roundResultWasSharedOnFacebook = false;
	}

	public static void ShareRoundResultOnFacebook()
	{
		Debug.Log("Facebook: not signed in, the round result is not posted");
	}
}
