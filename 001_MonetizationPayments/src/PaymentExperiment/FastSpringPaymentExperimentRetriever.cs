/*
 * Asks the experiment provider for a product's card payment experiment, passing along any variant
 * already stored for that product, then keeps the storage in step with the variant the provider
 * returns.
 */
namespace Monetization.Payments.PaymentExperiment
{
	public class FastSpringPaymentExperimentRetriever : IPaymentExperimentRetriever
	{
		private readonly IExperimentProvider _experimentProvider;
		private readonly Common.Tools.PaymentLinkExperiments.IPaymentLinkExperimentsStorage _paymentLinkExperimentsStorage;

		public FastSpringPaymentExperimentRetriever(IExperimentProvider experimentProvider, Common.Tools.PaymentLinkExperiments.IPaymentLinkExperimentsStorage paymentLinkExperimentsStorage)
		{
			_experimentProvider = experimentProvider;
			_paymentLinkExperimentsStorage = paymentLinkExperimentsStorage;
		}

		public PaymentExperiment GetExperiment(string productName, double paymentAmount, string country, string referrer)
		{
			// With no stored entry the hint stays an empty string; otherwise the stored variant is
			// handed to the provider together with the fixed argument "card".
			var preExperimentInClient = _paymentLinkExperimentsStorage.Contains(productName);
			var preExperimentValue = string.Empty;

			if (preExperimentInClient)
			{
				preExperimentValue = _paymentLinkExperimentsStorage.GetExperimentValue(productName);
			}

			var experimentPaymentLink = _experimentProvider.ProvideExperiment(productName, "card", paymentAmount, country,
				referrer, preExperimentValue);

			var experimentValue = experimentPaymentLink.Variant;
			if (!string.IsNullOrEmpty(experimentValue))
			{
				// Writes only when the variant is new or differs from the stored one, so an
				// unchanged variant causes no write; a null or empty variant never overwrites the
				// stored one.
				if (!preExperimentInClient ||
				    !_paymentLinkExperimentsStorage.GetExperimentValue(productName).Equals(experimentValue))
				{
					_paymentLinkExperimentsStorage.SaveExperiment(productName, experimentValue);
				}
			}

			return experimentPaymentLink;
		}
	}
}
