namespace Monetization.Payments
{
    /// <summary>
    /// Represents price provider with ability to return regular and discounted prices
    /// </summary>
    public interface ISingleDiscountPriceProvider
    {
        /// <summary>
        /// Regular price, before any discount is applied.
        /// </summary>
        double GetPriceWithoutDiscount();
        double GetPriceWithDiscount();
    }
}
