namespace Monetization.Payments.PaymentExperiment
{
    public interface IPaymentExperimentRetriever
    {
        /// <summary>
        /// Looks up the payment experiment for a purchase; no button or experiment value is passed.
        /// </summary>
        PaymentExperiment GetExperiment(string productName, double paymentAmount, string country, string referrer);
    }
}
