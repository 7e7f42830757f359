// Stand-in for the Facebook binding (not available here): nobody is signed in to Facebook. Public addresses
// built from a Facebook user id need no sign-in and are given.
public static class FacebookBinding
{
	public static bool IsLoggedIn
	{
		get { return false; }
	}

	/// <summary>
	/// Set by the game while it posts a screenshot; kept for it.
	/// </summary>
	public static bool IsPostingScreenOnFacebook { get; set; }

	/// <summary>
	/// The user's profile page, or an empty string for no id.
	/// </summary>
	public static string GetUrl(string facebookUserId)
	{
		return string.IsNullOrEmpty(facebookUserId) ? string.Empty : "http://www.facebook.com/" + facebookUserId;
	}

	/// <summary>
	/// The graph path of the user's picture, to be appended to the graph host, e.g. "/42/picture?width=100&height=100".
	/// A picture type ("square", "large", ...) is added when given.
	/// </summary>
	public static string GetPictureUrl(string facebookUserId, int width, int height, string type)
	{
		string path = string.Format("/{0}/picture?width={1}&height={2}", facebookUserId, width, height);
		return string.IsNullOrEmpty(type) ? path : path + "&type=" + type;
	}
}
