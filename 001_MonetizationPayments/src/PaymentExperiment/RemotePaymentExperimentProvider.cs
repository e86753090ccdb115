/*
 * Asks a remote direct-link service which payment experiment applies and reads the answer from a
 * redirect. The constructor picks the production or staging base address from the environment.
 * ProvideExperiment sets the X-Experiment request header, sends a blocking GET, and turns a 301 or
 * 302 carrying that header into a variant plus link.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using Monetization.Payments.PaymentExperiment;
using Common.Tools;

namespace Monetization.Payments.PaymentExperiment
{
	public class RemotePaymentExperimentProvider : IExperimentProvider
	{
		private readonly HttpClient _httpClient;
		private readonly string _directLinkServiceBaseUrl;

		private const string ExperimentHeader = "X-Experiment";

		public RemotePaymentExperimentProvider(IEnvironmentProvider environmentProvider, HttpClient httpClient)
		{
			_httpClient = httpClient;
			_directLinkServiceBaseUrl = environmentProvider.GetEnvironment() == ApplicationEnvironment.Production
				? "https://direct.store.example"
				: "http://staging-direct.store.example";
		}

		public PaymentExperiment ProvideExperiment(string productName, string paymentButton, double paymentAmount,
			string country, string referrer, string experimentValue)
		{
			// productName and referrer go through Uri.EscapeDataString, which throws on null;
			// paymentButton and country are inserted raw, and the price uses invariant culture, so
			// 19.99 stays "19.99".
			var uri = $"{_directLinkServiceBaseUrl}/payment?" +
						$"productName={Uri.EscapeDataString(productName)}" +
						$"&paymentButton={paymentButton}" +
						$"&price={paymentAmount.ToString(CultureInfo.InvariantCulture)}" +
						$"&country={country}" +
						$"&referrer={Uri.EscapeDataString(referrer)}";

			AddExperimentHeader(experimentValue);
			using (var response = _httpClient.GetAsync(uri).Result)
			{
				if (response.StatusCode == HttpStatusCode.MovedPermanently ||
					response.StatusCode == HttpStatusCode.Redirect)
				{
					var link = string.Empty;
					var experiment = string.Empty;
					// Without the X-Experiment header the Location is ignored and both values stay
					// empty.
					if (response.Headers.TryGetValues(ExperimentHeader, out var values))
					{
						experiment = values.First();
						if (response.Headers.Location != null)
						{
							link = response.Headers.Location.AbsoluteUri;
						}
					}
					return new PaymentExperiment(experiment, link);
				}

				// Any other status yields an empty variant and link; transport errors from
				// GetAsync surface from Result wrapped in an AggregateException.
				return new PaymentExperiment(string.Empty, string.Empty);
			}
		}

		private void AddExperimentHeader(string experimentValue)
		{
			// The header lives on the injected client's DefaultRequestHeaders, so the old value is
			// removed first to keep a previous call's variant out of this request. The new value
			// then stays in effect for later requests on that client.
			if (_httpClient.DefaultRequestHeaders.Contains(ExperimentHeader))
			{
				_httpClient.DefaultRequestHeaders.Remove(ExperimentHeader);
			}

			if (!string.IsNullOrEmpty(experimentValue))
			{
				_httpClient.DefaultRequestHeaders.Add(ExperimentHeader, experimentValue);
			}
		}
	}
}
