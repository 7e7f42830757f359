// Stand-in for the Google Play licence check of the APK expansion/licensing library (not available here):
// there is no signed APK here to check, so it never answers valid.
namespace Com.Google.Android.Vending.Expansion.Downloader
{
	public static class ValidationManager
	{
		public static bool IsValidApk
		{
			get { return false; }
		}
	}
}
