namespace Assets.Scripts.Utils.StoreKit
{
	/// <summary>
	/// What a product gives. The lower-case names of Gold and Silver are part of the product identifiers.
	/// </summary>
	public enum PurchaseType
	{
		Gold,
		Silver,
		Helicopter,
		Other
	}
}
