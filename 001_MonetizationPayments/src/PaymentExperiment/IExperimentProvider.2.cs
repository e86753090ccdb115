namespace Monetization.Payments.PaymentExperiment
{
    /// <summary>
    /// Chooses a payment experiment from the purchase details plus an extra experiment value
    /// supplied by the caller.
    /// </summary>
    public interface IExperimentProvider
    {
        /// <summary>
        /// Provides experiment using additional user configuration
        /// </summary>
        PaymentExperiment ProvideExperiment(string productName, string paymentButton, double paymentAmount, string country, string referrer, string experimentValue);
    }
}
