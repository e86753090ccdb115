/*
 * Currencies an offer may be priced in, with explicit numeric values.
 */
namespace Monetization.Payments
{
	public enum Currency
	{
		Usd = 0,
		Euro = 1
	}
}
