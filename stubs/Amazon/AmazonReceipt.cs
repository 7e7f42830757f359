// Stand-in for the Amazon In-App Purchasing plugin (not available here): the receipt of a paid purchase.
public class AmazonReceipt
{
	public string sku;
	public string token;

	public AmazonReceipt(string sku, string token)
	{
		this.sku = sku;
		this.token = token;
	}

	public override string ToString()
	{
		return string.Format("sku: {0}, token: {1}", sku, token);
	}
}
