/*
 * Fetches and caches Facebook profile pictures for game users, keyed by game user id in a static
 * dictionary of FacebookAvatar entries. Callers poll GetFacebookPictureOfUser. For an unknown
 * user, the Facebook id first comes from the game server. A picture not yet marked checked starts
 * downloading into the Facebook folder under persistentDataPath, and a file already on disk is
 * loaded into a texture kept on the avatar. A checked mark is the name wrapped in bars inside the
 * profile's FacebookPictures string. Until the texture exists, the picture calls return null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Plugins.ChaosGameCenter.Web;
using Plugins.GameCenter.Web;
using UnityEngine;
using UnityUtils.Secure;
using Random = UnityEngine.Random;

public static class GameCenterUserFacebookPictureHelper
{
	#region Facebook picture
	private static Action<FacebookAvatar> qq;
	/// <summary>
	/// Maps game user id to avatar. Entries are only added here, so once an avatar is created it
	/// keeps its texture and loading flag.
	/// </summary>
	private static readonly Dictionary<int, FacebookAvatar> facebookAvatarDictionary = new Dictionary<int, FacebookAvatar>();
	/// <summary>
	/// An empty URL deletes the user's cached file, so a picture that no longer resolves is not
	/// shown from disk again.
	/// </summary>
	private static void OnFacebookUrlLoaded(FacebookAvatar user, string url)
	{
		if (String.IsNullOrEmpty(url))
		{
			string filePathAndName = GetFilePathAndName(user);
			if (FileWrapper.Exists(filePathAndName))
			{
				FileWrapper.Delete(filePathAndName);
			}
		}
	}

	/// <summary>
	/// A file is expired once its creation time plus daysToExpire days is before now in UTC; with 7
	/// days, a file made 8 days ago qualifies. Only its checked mark is removed, looked up by the
	/// file name without extension, which lets GetIcon start a download again.
	/// </summary>
	public static void DeleteAllExpiredFacebookPictures(int daysToExpire)
	{
		string path = Application.persistentDataPath + "/Facebook";
		if (DirectoryWrapper.Exists(path))
		{
			string[] files = DirectoryWrapper.GetFiles(path);
			foreach (string file in files)
			{
				DateTime creationTimeUtc = FileWrapper.GetCreationTimeUtc(file);
				if (creationTimeUtc + new TimeSpan(daysToExpire, 0, 0, 0) < DateTime.UtcNow)
				{
					// файл слишком старый
					DeleteCheckedPicture(Path.GetFileNameWithoutExtension(file));
				}
			}
		}
	}

	public static string GetFileNameForUser(FacebookAvatar user)
	{
		return user.FacebookUserId;
	}

	/// <summary>
	/// Adds the mark only when missing, so each name appears at most once.
	/// </summary>
	public static void AddCheckedPicture(string fileName)
	{
		if (!IsPictureChecked(fileName))
		{
			ProfileDataLocal.ProfileData.FacebookPictures += String.Format("|{0}|", fileName);
		}
	}
	#endregion

	#region Get user icon

	/// <summary>
	/// Does work only while the avatar has no texture. For an unchecked picture, it resolves the
	/// URL and starts the download. Both the URL callback and the later check call
	/// LoadFacebookPicture, and its loading flag keeps a second download from starting. Once the
	/// file exists, it is read into a texture and the callback fires. A file that fails to load is
	/// deleted and unmarked, so it is fetched again.
	/// </summary>
	private static Texture2D GetIcon(this FacebookAvatar user, Action<FacebookAvatar> onFacebookAvatarLoaded = null)
	{
		//没有图片
		if (user.Icon == null)
		{
			if (!IsPictureChecked(GetFileNameForUser(user)))
			{
				//头像路径
				string avatarPath = GetFacebookUrl(user, delegate(FacebookAvatar u)
				{
					LoadFacebookPicture(u, onFacebookAvatarLoaded);

				});
				if (!string.IsNullOrEmpty(avatarPath))
				{
					LoadFacebookPicture(user, onFacebookAvatarLoaded);
				}
			}

			if (GetIsImageLoadedToDisk(user))
			{
				//image file loaded to disk using WWW
				try
				{
					byte[] fileData = FileWrapper.ReadAllBytes(GetFilePathAndName(user));
					user.Icon = new Texture2D(100, 100) { name = "User" + user.FacebookUserId };
					user.Icon.LoadImage(fileData);
					if (onFacebookAvatarLoaded != null)
					{
						onFacebookAvatarLoaded(user);
					}

				}
				catch (Exception exception)
				{
					Logger.Log(exception.GetBaseException().Message);
					//delete image file from disk
					try
					{
						FileWrapper.Delete(GetFilePathAndName(user));
						DeleteCheckedPicture(GetFileNameForUser(user));

					}
					catch (Exception){}
				}
			}
		}
		return user.Icon;
	}

	//获得Facebook图片
	public static Texture GetFacebookPictureOfUser(int userId, string facebookUserId, Action<FacebookAvatar> onFacebookAvatarLoaded = null)
	{
		// Both ids are required. The first Facebook id stored for a game user stays, and a
		// different one passed later is ignored.
		if(userId>0 && !String.IsNullOrEmpty(facebookUserId))
		{
			//用户并未缓存  记录此用户头像
			if(!facebookAvatarDictionary.ContainsKey(userId))
			{
				facebookAvatarDictionary.Add(userId,new FacebookAvatar(userId,facebookUserId));
			}
			return facebookAvatarDictionary[userId].GetIcon(onFacebookAvatarLoaded);
		}
		return null;
	}

	public static Texture GetFacebookPictureOfUser(int userId, Action<FacebookAvatar> onFacebookAvatarLoaded = null)
	{
		if (facebookAvatarDictionary.ContainsKey(userId))
		{
			return GetFacebookPictureOfUser(userId, facebookAvatarDictionary[userId].FacebookUserId, onFacebookAvatarLoaded);
		}
		// A user not seen yet: the server gives the Facebook id, then the picture is asked for.
		if (userId > 0)
		{
			GetFacebookIdByUserId(userId, delegate(FacebookAvatar facebookAvatar)
			{
				GetFacebookPictureOfUser(userId, facebookAvatar.FacebookUserId, onFacebookAvatarLoaded);
			});
		}
		return null;
	}
	#endregion

	#region Get facebook picture url

	public static string GetFacebookUrl(int userId, string facebookUserId)
	{
		if (userId > 0 && !String.IsNullOrEmpty(facebookUserId))
		{
			if (!facebookAvatarDictionary.ContainsKey(userId))
			{
				facebookAvatarDictionary.Add(userId, new FacebookAvatar(userId, facebookUserId));
			}
			return GetFacebookUrl(facebookAvatarDictionary[userId]);
		}
		return null;
	}

	/// <summary>
	/// Returns the URL only for a cached user. Otherwise it starts the id lookup, which caches the
	/// avatar when it answers, and returns an empty string; the two-argument overload returns null
	/// on bad input instead.
	/// </summary>
	public static string GetFacebookUrl(int userId)
	{
		if(userId>0)
		{
			if (facebookAvatarDictionary.ContainsKey(userId))
			{
				return GetFacebookUrl(facebookAvatarDictionary[userId]);
			}
			GetFacebookIdByUserId(userId, delegate(FacebookAvatar facebookAvatar)
			{
				if(!facebookAvatarDictionary.ContainsKey(facebookAvatar.UserId))
				{
					facebookAvatarDictionary.Add(facebookAvatar.UserId,facebookAvatar);
				}
				GetFacebookUrl(facebookAvatarDictionary[facebookAvatar.UserId]);
			});
		}
		return String.Empty;
	}

	private static string GetFacebookUrl(this FacebookAvatar user, Action<FacebookAvatar> onUrlLoaded = null)
	{
		return LoadFacebookUrl(user, onUrlLoaded);
	}

	private static string LoadFacebookUrl(FacebookAvatar user, Action<FacebookAvatar> onUrlLoaded = null)
	{
		string url = FacebookBinding.GetUrl(user.FacebookUserId);
		OnFacebookUrlLoaded(user, url);
		if (onUrlLoaded != null)
		{
			onUrlLoaded(user);
		}
		return url;
	}

	private static void LoadFacebookPicture(FacebookAvatar user, Action<FacebookAvatar> onFacebookAvatarLoaded = null)
	{
		// The flag is set before the download starts and is not cleared in this code, so each
		// avatar starts at most one download through this method.
		if (!user.IsFacebookPictureLoading && !String.IsNullOrEmpty(GetFacebookPictureUrl(user)))
		{
			user.IsFacebookPictureLoading = true;
			NetworkManager.StartLoadingFileFromWebToDisk(GetFacebookPictureUrl(user), GetFilePathAndName(user), true, user, onFacebookAvatarLoaded);
		}
	}

	private static bool GetIsImageLoadedToDisk(this FacebookAvatar user)
	{
		return FileWrapper.Exists(GetFilePathAndName(user));
	}

	private static string GetFilePathAndName(this FacebookAvatar user)
	{
		return GetFullFilePathWithNameAndExtension(GetFileNameForUser(user));
	}

	private static bool IsPictureChecked(string fileName)
	{
		// Bars delimit names, so the name 12 does not match a stored |123|.
		return ProfileDataLocal.ProfileData.FacebookPictures.Contains(String.Format("|{0}|", fileName));
	}

	private static void DeleteCheckedPicture(string fileName)
	{
		if (IsPictureChecked(fileName))
		{
			ProfileDataLocal.ProfileData.FacebookPictures = ProfileDataLocal.ProfileData.FacebookPictures.Replace(String.Format("|{0}|", fileName), String.Empty);
		}
	}
	#endregion

	#region Common
	private static string GetFullFilePathWithNameAndExtension(string fileName)
	{
		// Creates the folder on first use. No extension is added, so the path is the folder plus
		// the bare file name, here the Facebook user id.
		string path = Application.persistentDataPath + "/Facebook";
		if (!DirectoryWrapper.Exists(path))
		{
			DirectoryWrapper.CreateDirectory(path);
		}
		return String.Format("{0}/{1}", path, fileName);
	}

	#endregion

	#region Web Utils

	private static string GetFacebookPictureUrl(this FacebookAvatar user)
	{
		// Prefixes the Graph host to the path that FacebookBinding builds for a 100 by 100
		// picture.
		return String.Format("http://graph.facebook.com{0}", FacebookBinding.GetPictureUrl(user.FacebookUserId, 100, 100, null));
	}

	//根据用户的userId 获得对应用户的Facebook Id
	private static void GetFacebookIdByUserId(int userId, System.Action<FacebookAvatar> callback = null)
	{
        
		//构造URL字符串
		string encryptedUserId = CryptoHelper.ServerEncryptDecrypt(userId.ToString());
		// The encrypted user id goes with the request, and the reply is run through the same
		// ServerEncryptDecrypt before use. The query carries the device id, with isStandalone set
		// to 1 on Mac and 2 otherwise.
		var url = "http://userservice.example/GetUserFacebookCredential.ashx";
		WebRequestManager.AddWebRequest(string.Format("{0}?isStandalone={2}&deviceUniqueId={1}", url, Options.DeviceUniqueId, (Version.IsMac) ? 1 : 2), encryptedUserId, 60, delegate(WwwRequest sender, string result)
		{
			result = CryptoHelper.ServerEncryptDecrypt(result);
			//如果返回的字符串匹配数字 再进行封装
			if (Regex.IsMatch(result,@"^\d+$"))
			{
				// Only an all-digit reply reaches the callback. Any other reply, such as an empty
				// one, ends the lookup without a call, so a caller polling for the picture keeps
				// getting null.
				if(callback != null)
				{
					callback(new FacebookAvatar(userId, result));
				}
			}

		}, true);
	}
	#endregion
}
