namespace Monetization.Payments
{
    /// <summary>
    /// Represents price provider that returns single price
    /// </summary>
    public interface ISinglePriceProvider
    {
        /// <summary>
        /// The single price for the pack, with no discount variant.
        /// </summary>
        double GetPackPrice();
    }
}
