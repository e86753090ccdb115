/*
 * Read-only description of what is sold: price, currency, product, coupon and type.
 */
namespace Monetization.Payments
{
	public interface IOffer
	{
		double Price { get; }

		Currency Currency { get; }

		Products Product { get; }

		string Coupon { get; }

		OfferType Type { get; }
	}
}
