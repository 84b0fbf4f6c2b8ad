using UnityEngine;
/// <summary>
/// A Google product template. 
/// </summary>
public class GoogleProductTemplate
{
	public string SKU;
	public string price;
	public string title;
	public string description;
	/// <summary>
	/// Micros are millionths, so 990000 means 0.99 in priceCurrencyCode.
	/// </summary>
	public string priceAmountMicros;
	public string priceCurrencyCode;
}
