/*
 * Produces the card payment link, preferring one chosen by a remote experiment and falling back to
 * a locally built one. GenerateLink runs GenerateLinkOnBackend first, which also fills the
 * referrer kept in a field. GenerateLinkLocally then reuses that referrer when the backend gives
 * nothing or fails with an HTTP or cancellation error. Both paths record the experiment variant
 * used through IExtendablePaymentParametersBuilder.
 */
using Analytics;
using Analytics.Events.FVC;
using Common.Experiments.Tools;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;
using Monetization.Payments.PaymentExperiment;
using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;

namespace Monetization.Payments
{
	public class RemoteWebPayment : WebPayment
	{
		private readonly string _productName;
		private readonly double _paymentAmount;
		private readonly string _userGuid;
		private readonly string _country;
		private readonly IPaymentExperimentRetriever _paymentExperimentRetriever;
		private readonly IUriProvider _uriProvider;
		private readonly IExtendablePaymentParametersBuilder _parametersBuilder;
		private readonly IAnalytics _analytics;

		private string _referrer = string.Empty;

		public RemoteWebPayment(string productName, double paymentAmount, string userGuid, string country,
			IPaymentExperimentRetriever paymentExperimentRetriever, IWebPaymentAnalyticsSender webPaymentAnalyticsSender,
			IUriProvider uriProvider, IExtendablePaymentParametersBuilder parametersBuilder,
			IAnalytics analytics)
			: base(webPaymentAnalyticsSender)
		{
			_productName = productName;
			_paymentAmount = paymentAmount;
			_userGuid = userGuid;
			_country = country;
			_paymentExperimentRetriever = paymentExperimentRetriever;
			_uriProvider = uriProvider;
			_parametersBuilder = parametersBuilder;
			_analytics = analytics;
		}

		public override string GenerateLink()
		{
			var link = string.Empty;
			// Only exceptions whose inner exception is HttpRequestException or
			// TaskCanceledException are swallowed, and others propagate; an empty link from the
			// backend also leads to the local fallback.
			try
			{
				link = GenerateLinkOnBackend();
			}
			catch (Exception exception) when (exception.InnerException is HttpRequestException ||
			                                  exception.InnerException is TaskCanceledException)
			{
				// don't care
			}
			return !string.IsNullOrEmpty(link) ? link : GenerateLinkLocally();
		}

		private string GenerateLinkLocally()
		{
			_analytics.HandleEvent(new DefaultCardPaymentLinkGeneratedEvent());
			_parametersBuilder.AppendExperimentInfo(new PaymentExperimentInfo(_productName, "Default_link"));

			// Amount in cents: 19.99 becomes "1999", which FastspringUriProvider then writes into
			// its tags.
			var priceString = System.Convert.ToInt32(System.Math.Round(System.Convert.ToDecimal(_paymentAmount, CultureInfo.InvariantCulture), 2) * 100).ToString();
			var queryParams = new PaymentQueryParametersModel
			{
				Price = priceString,
				Referrer = _referrer,
				ProductName = _productName,
				Country = _country
			};

			return _uriProvider.ProvideUri(queryParams).AbsoluteUri;
		}

		private string GenerateLinkOnBackend()
		{
			// The user GUID only gates the referrer, and the serialized ID is AnalyticSessionGuid;
			// with an empty GUID the referrer stays empty and the fallback link omits it.
			if (!string.IsNullOrEmpty(_userGuid))
			{
				_referrer = ObjectToBase64EncodedJsonSerializator.Serialize(new { ID = AnalyticSessionGuid.ToString() });
			}

			var experiment = _paymentExperimentRetriever.GetExperiment(_productName, _paymentAmount, _country, _referrer);

			// Experiment info is recorded only for a non-empty variant; a variant with an empty
			// link is still recorded before the local fallback adds Default_link.
			if (!string.IsNullOrEmpty(experiment.Variant))
			{
				_parametersBuilder.AppendExperimentInfo(new PaymentExperimentInfo(_productName, experiment.Variant));
			}

			return experiment.Link;
		}
	}
}
