// Stand-in for the Prime31 Google In-App Billing plugin (not available here): the store's details of one product.
public class GoogleSkuInfo
{
	public string productId;

	public GoogleSkuInfo(string productId)
	{
		this.productId = productId;
	}
}
