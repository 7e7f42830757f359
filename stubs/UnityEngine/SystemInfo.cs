// Stand-in for the Unity engine (not available here): UnityEngine.SystemInfo, the device as a normal one: a desktop
// computer, or a phone when Application.platform names a mobile platform. The unique id is a hash of the machine name.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		private static string uniqueIdentifier;

		public static string deviceUniqueIdentifier
		{
			get
			{
				if (uniqueIdentifier == null)
				{
					byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
					uniqueIdentifier = Convert.ToHexString(hash).ToLowerInvariant();
				}
				return uniqueIdentifier;
			}
		}

		public static string deviceName
		{
			get { return Environment.MachineName; }
		}

		public static string deviceModel
		{
			get
			{
				if (Application.platform == RuntimePlatform.IPhonePlayer)
				{
					return "iPhone7,2";
				}
				if (Application.platform == RuntimePlatform.Android)
				{
					return "Android Phone";
				}
				return "PC";
			}
		}

		public static DeviceType deviceType
		{
			get { return Application.isMobilePlatform ? DeviceType.Handheld : DeviceType.Desktop; }
		}

		public static string operatingSystem
		{
			get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; }
		}

		public static int systemMemorySize
		{
			get { return 4096; }
		}

		public static int graphicsMemorySize
		{
			get { return 1024; }
		}

		public static string graphicsDeviceName
		{
			get { return "Stand-in Graphics"; }
		}

		public static int processorCount
		{
			get { return Environment.ProcessorCount; }
		}

		public static bool supportsShadows
		{
			get { return true; }
		}
	}
}
