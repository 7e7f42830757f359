namespace Assets.Scripts.Utils.Purchases
{
	/// <summary>
	/// The game server's verdict on a purchase receipt.
	/// </summary>
	public enum PurchaseStatus
	{
		Unknown,
		ValidPurchase,
		InvalidPurchase
	}
}
