// Stand-in for the Prime31 Google In-App Billing plugin (not available here): the store's details of one product.
public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string price;

	public GoogleSkuInfo(string productId, string title, string price)
	{
		this.productId = productId;
		this.title = title;
		this.price = price;
	}
}
