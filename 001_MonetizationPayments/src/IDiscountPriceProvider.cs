/*
 * Contract for a discounted price and a whole-number discount.
 */
namespace Monetization.Payments
{
	public interface IDiscountPriceProvider
	{
		double GetDiscountPrice();

		int GetDiscount();
	}
}
