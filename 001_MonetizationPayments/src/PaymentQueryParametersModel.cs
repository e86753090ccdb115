/*
 * Mutable bag of string values that IUriProvider implementations write into payment links.
 */
namespace Monetization.Payments
{
	public class PaymentQueryParametersModel
	{
		public string ProductName { get; set; }
		public string Price { get; set; }
		public string Referrer { get; set; }
		public string Country { get; set; }
	}
}
