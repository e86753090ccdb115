namespace Monetization.Payments
{
    /// <summary>
    /// Represents provider of regular (not discounted) prices for subscription
    /// </summary>
    public interface ISubscriptionPricesProvider
    {
        /// <summary>
        /// Regular prices for each subscription period, none of them discounted.
        /// </summary>
        double GetShortPeriodPrice();

        double GetLongPeriodPrice();

        double GetUnlimitedPeriodPrice();
    }
}
