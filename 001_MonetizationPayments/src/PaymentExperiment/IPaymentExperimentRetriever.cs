using Monetization.Payments.PaymentExperiment;

namespace Monetization.Payments.PaymentExperiment
{
	/// <summary>
	/// Returns the experiment variant and link for a product purchase.
	/// </summary>
	public interface IPaymentExperimentRetriever
	{
		PaymentExperiment GetExperiment(string productName, double paymentAmount, string country, string referrer);
	}
}
