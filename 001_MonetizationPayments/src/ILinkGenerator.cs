/*
 * Contract that turns payment info into a payment link string.
 */
namespace Monetization.Payments
{
	public interface ILinkGenerator
	{
		string GenerateLinkFor(IPaymentInfo paymentInfo);
	}
}
