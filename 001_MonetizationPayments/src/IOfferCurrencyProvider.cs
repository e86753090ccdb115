/*
 * Contract for the currency that offers are priced in.
 */
namespace Monetization.Payments
{
	public interface IOfferCurrencyProvider
	{
		Currency GetCurrency();
	}
}
