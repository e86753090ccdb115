namespace Monetization.Payments
{
	/// <summary>
	/// Pack prices together with the discount offer.
	/// </summary>
	public interface IPackTwoPricesProviderWithDiscount : IPackTwoPricesProvider, IDiscountPriceProvider
	{
	}
}
