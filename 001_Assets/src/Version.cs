using UnityEngine;

/// <summary>
/// The platform the game runs on (Application.platform) and the build's flavour. Global, apart from
/// System.Version.
/// </summary>
public static class Version
{
	/// <summary>
	/// The device and store the game runs for.
	/// </summary>
	public static UnityUtils.Device Device
	{
		get
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android:
					return AndroidStore;
				case RuntimePlatform.WP8Player:
					return UnityUtils.Device.WindowsPhone;
				case RuntimePlatform.MetroPlayerX86:
				case RuntimePlatform.MetroPlayerX64:
				case RuntimePlatform.MetroPlayerARM:
					return UnityUtils.Device.metroStore;
				default:
					return UnityUtils.Device.Undefined;
			}
		}
	}

	/// <summary>
	/// The store the Android build is made for: the setting UNITY_ANDROID_STORE (an environment
	/// variable) names Amazon or Samsung; any other value, or none, is the Google Play build.
	/// </summary>
	private static UnityUtils.Device AndroidStore
	{
		get
		{
			switch (System.Environment.GetEnvironmentVariable("UNITY_ANDROID_STORE"))
			{
				case "Amazon":
					return UnityUtils.Device.Amazon_Market;
				case "Samsung":
					return UnityUtils.Device.SamsungAndroid;
				default:
					return UnityUtils.Device.Android;
			}
		}
	}

	public static bool IsAndroid
	{
		get { return Application.platform == RuntimePlatform.Android; }
	}

	public static bool IsIOs
	{
		get { return Application.platform == RuntimePlatform.IPhonePlayer; }
	}

	public static bool IsMac
	{
		get
		{
			RuntimePlatform platform = Application.platform;
			return platform == RuntimePlatform.OSXPlayer || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.OSXWebPlayer;
		}
	}

	public static bool IsMetro
	{
		get { return Device == UnityUtils.Device.metroStore; }
	}

	public static bool IsWeb
	{
		get
		{
			RuntimePlatform platform = Application.platform;
			return platform == RuntimePlatform.WindowsWebPlayer || platform == RuntimePlatform.OSXWebPlayer;
		}
	}

	/// <summary>
	/// The web build made for the VK social network; this build is not it.
	/// </summary>
	public static bool IsWebVK
	{
		get { return false; }
	}

	/// <summary>
	/// The build made for the Chinese stores; this build is not it.
	/// </summary>
	public static bool IsChinaBuild
	{
		get { return false; }
	}

	public static bool IsMobileOs
	{
		get { return IsAndroid || IsIOs || Application.platform == RuntimePlatform.WP8Player; }
	}

	/// <summary>
	/// A platform the game is not made for.
	/// </summary>
	public static bool IsUnsupported
	{
		get
		{
			switch (Application.platform)
			{
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.WindowsEditor:
				case RuntimePlatform.LinuxPlayer:
				case RuntimePlatform.OSXWebPlayer:
				case RuntimePlatform.WindowsWebPlayer:
				case RuntimePlatform.IPhonePlayer:
				case RuntimePlatform.Android:
				case RuntimePlatform.WP8Player:
				case RuntimePlatform.MetroPlayerX86:
				case RuntimePlatform.MetroPlayerX64:
				case RuntimePlatform.MetroPlayerARM:
					return false;
				default:
					return true;
			}
		}
	}

	/// <summary>
	/// False on an unsupported platform, and for the HD edition on a device that cannot show it
	/// (the player is then offered the basic edition).
	/// </summary>
	public static bool CanRunGame
	{
		get { return !IsUnsupported && (Options.GameVersionTypeByBundle != Assets.Scripts.Device.VersionType.Hd || Options.IsHdCapable); }
	}
}
