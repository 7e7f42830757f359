using UnityEngine;

/// <summary>
/// A player's Facebook picture as GameCenterUserFacebookPictureHelper keeps it: the game's user
/// id, the Facebook user id, the picture once loaded, and whether its download is under way.
/// </summary>
public class FacebookAvatar
{
	public FacebookAvatar(int userId, string facebookUserId)
	{
		UserId = userId;
		FacebookUserId = facebookUserId;
	}

	public int UserId { get; private set; }

	public string FacebookUserId { get; private set; }

	public Texture2D Icon { get; set; }

	public bool IsFacebookPictureLoading { get; set; }
}
