namespace Assets.Scripts.Utils.Purchases
{
	/// <summary>
	/// The game server's answer to a receipt check: the verdict and the store identifier of the product.
	/// </summary>
	public class VerificationPurchaseResult
	{
		public PurchaseStatus Status { get; set; }

		public string ProductId { get; set; }
	}
}
