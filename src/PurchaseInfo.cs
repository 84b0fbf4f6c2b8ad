/// <summary>
/// One in-app purchase as the billing plugin reports it; AndroidPurchases keeps a list of them
/// in its XML file.
/// </summary>
public class PurchaseInfo
{
	public string orderId;
	public string productId;
	public string purchaseState;

	public PurchaseInfo()
	{
	}
}
