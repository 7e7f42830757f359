// Stand-in for the Amazon In-App Purchasing plugin (not available here): the store's details of one product.
public class AmazonItem
{
	public string sku;
	public string title;
	public string price;

	public AmazonItem(string sku, string title, string price)
	{
		this.sku = sku;
		this.title = title;
		this.price = price;
	}
}
