namespace Common.Monetization
{
	/// <summary>
	/// Makes the payments a purchase form offers.
	/// </summary>
	public interface IPaymentFactory
	{
		IWebPayment GetPayPalPayment();

		IWebPayment GetCardWebPayment();
	}
}
