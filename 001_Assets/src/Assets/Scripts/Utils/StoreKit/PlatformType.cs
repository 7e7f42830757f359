namespace Assets.Scripts.Utils.StoreKit
{
	/// <summary>
	/// The store a build sells through; it decides the form of the product identifiers.
	/// </summary>
	public enum PlatformType
	{
		Undefined,
		Android,
		SumsungAndroid,
		Web,
		KindleAndroid,
		IOs,
		Metro
	}
}
