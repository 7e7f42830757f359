namespace Assets.Scripts.Utils.StoreKit
{
	/// <summary>
	/// The messages the native StoreKit side sends to the object named "StoreKitManager", each with one
	/// string argument.
	/// </summary>
	public interface IStoreKitCallbacks
	{
		/// <summary>
		/// "identifier|||receipt|||quantity" of a paid purchase.
		/// </summary>
		void productPurchased(string returnValue);

		void productPurchaseCancelled(string error);

		void productPurchaseFailed(string error);

		/// <summary>
		/// The products asked for, joined by "||||" (see StoreKitProduct.ProductFromString).
		/// </summary>
		void productsReceived(string productString);

		void productsRequestDidFail(string error);

		void restoreCompletedTransactionsFailed(string error);

		void restoreCompletedTransactionsFinished(string empty);

		void validateReceiptFailed(string error);

		void validateReceiptFinished(string statusCode);

		void validateReceiptRawResponse(string response);
	}
}
