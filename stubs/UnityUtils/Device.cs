// Stand-in for the maker's shared library UnityUtils (not available here): the device and store a build is made for.
namespace UnityUtils
{
	public enum Device
	{
		Undefined,
		Android,
		Google_Android_Market,
		Amazon_Market,
		SamsungAndroid,
		WindowsPhone,
		metroStore
	}
}
