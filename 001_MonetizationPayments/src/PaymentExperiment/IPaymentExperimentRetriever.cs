/*
 * Contract for getting the payment experiment, variant and link, for one purchase.
 */
using Monetization.Payments.PaymentExperiment;

namespace Monetization.Payments.PaymentExperiment
{
	public interface IPaymentExperimentRetriever
	{
		PaymentExperiment GetExperiment(string productName, double paymentAmount, string country, string referrer);
	}
}
