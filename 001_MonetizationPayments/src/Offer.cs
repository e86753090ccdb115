/*
 * Immutable offer holding price, product and type, with currency defaulting to Usd and coupon
 * defaulting to null.
 */
namespace Monetization.Payments
{
	public class Offer : IOffer
	{
		public double Price { get; }
		public Currency Currency { get; }
		public Products Product { get; }
		public string Coupon { get; }
		public OfferType Type { get; }

		public Offer(double price, Products product, OfferType type, Currency currency = Currency.Usd, string coupon = null)
		{
			Type = type;
			Price = price;
			Product = product;
			Currency = currency;
			Coupon = coupon;
		}
	}
}
