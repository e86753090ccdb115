using Monetization.Payments.PaymentExperiment;

namespace Monetization.Payments.PaymentExperiment
{
	/// <summary>
	/// Requests a payment link for a product; experimentValue is the variant already held, or
	/// empty.
	/// </summary>
	public interface IExperimentProvider
	{
		PaymentExperiment ProvideExperiment(string productName, string paymentButton, double paymentAmount, string country,
			string referrer, string experimentValue);
	}
}
