using Monetization.Payments.PaymentExperiment;

namespace Monetization.Payments.PaymentExperiment
{
	/// <summary>
	/// Requests a payment link for a product; experimentValue is the variant already held, or
	/// empty.
	/// Chooses a payment experiment from the purchase details plus an extra experiment value
	/// supplied by the caller.
	/// </summary>
	public interface IExperimentProvider
	{
		/// <summary>
		/// Provides experiment using additional user configuration
		/// </summary>
		PaymentExperiment ProvideExperiment(string productName, string paymentButton, double paymentAmount, string country,
			string referrer, string experimentValue);
	}
}
