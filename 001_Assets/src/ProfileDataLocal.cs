using UnityEngine;

/// <summary>
/// Data kept on this device only, apart from the profile: the account state (guest or signed in)
/// and the Facebook pictures already downloaded. Each change is written to PlayerPrefs at once.
/// </summary>
public static class ProfileDataLocal
{
	private static LocalProfileData profileData;

	public static LocalProfileData ProfileData
	{
		get
		{
			if (profileData == null)
			{
				profileData = new LocalProfileData();
			}

			return profileData;
		}
	}

	public class LocalProfileData
	{
		private const string KeyFacebookPictures = "ProfileDataLocal.FacebookPictures";
		private const string KeyIsGuest = "ProfileDataLocal.IsGuest";
		private const string KeyIsAuthorizedUser = "ProfileDataLocal.IsAuthorizedUser";

		/// <summary>
		/// The downloaded pictures, each as "|name|".
		/// </summary>
		public string FacebookPictures
		{
			get { return PlayerPrefs.HasKey(KeyFacebookPictures) ? PlayerPrefs.GetString(KeyFacebookPictures) : string.Empty; }
			set { Write(KeyFacebookPictures, value ?? string.Empty); }
		}

		/// <summary>
		/// Playing without an account on the game's server; true until the player registers.
		/// </summary>
		public bool IsGuest
		{
			get { return !PlayerPrefs.HasKey(KeyIsGuest) || PlayerPrefs.GetString(KeyIsGuest) == "1"; }
			set { Write(KeyIsGuest, value ? "1" : "0"); }
		}

		/// <summary>
		/// Signed in to an account on the game's server.
		/// </summary>
		public bool IsAuthorizedUser
		{
			get { return PlayerPrefs.HasKey(KeyIsAuthorizedUser) && PlayerPrefs.GetString(KeyIsAuthorizedUser) == "1"; }
			set { Write(KeyIsAuthorizedUser, value ? "1" : "0"); }
		}

		private static void Write(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}
	}
}
