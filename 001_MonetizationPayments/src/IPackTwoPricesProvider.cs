/*
 * Contract for a pack's unlimited and one-year prices.
 */
namespace Monetization.Payments
{
	public interface IPackTwoPricesProvider
	{
		double GetUnlimitedPrice();
		double GetOneYearPrice();
	}
}
