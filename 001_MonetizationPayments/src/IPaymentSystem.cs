/*
 * Contract for starting a payment for the given payment info.
 */
namespace Monetization.Payments
{
	public interface IPaymentSystem
	{
		void Pay(IPaymentInfo paymentInfo);
	}
}
