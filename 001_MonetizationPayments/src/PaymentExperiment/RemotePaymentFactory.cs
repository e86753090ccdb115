/*
 * Creates the two web payment options, PayPal and card, from settings fixed at construction.
 * GetPayPalPayment builds a ServerSuppliedPayPalPayment whose fallback is a fixed PayPal link.
 * GetCardWebPayment builds a RemoteWebPayment that first asks the experiment retriever for a link
 * and otherwise falls back to FastspringUriProvider. Each call constructs new objects and reads
 * the currency from IOfferCurrencyProvider at that moment.
 */
using System;
using System.Net.Http;
using Analytics;
using Common.Experiments.Tools;
using Common.Monetization;
using Common.Tools;
using Common.Tools.PaymentLinkExperiments;
using Common.Tools.Web;
using Monetization.Payments;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments.PaymentExperiment
{
	public class RemotePaymentFactory : IPaymentFactory
	{
		private const string FastspringUriString = "https://sites.fastspring.com/obsania/product/";
		private const string PaypalDefaultUriString = "https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=megapack%40store.example&item_name=Dravoto+Video+Converter+Mega+Pack+Unlimited&amount=99&lc=US&no_shipping=1&currency_code=USD";
		/// <summary>
		/// Registry path handed to Regedit for the card payment experiments storage.
		/// </summary>
		private const string PaymentByCardExperimentsPath = @"Software\Dravoto\DravotoVideoConverter\Payments\Card";

		private readonly string _payPalProductId;
		private readonly string _fastSpringUrlEnd;
		private readonly double _paymentAmount;
		private readonly Guid _userGuid;
		private readonly string _country;
		private readonly string _cultureName;
		private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
		private readonly IEnvironmentProvider _environmentProvider;
		private readonly IOfferCurrencyProvider _currencyProvider;
		private readonly IExtendablePaymentParametersBuilder _parametersBuilder;
		private readonly IAnalytics _analytics;
		private readonly HttpClient _httpClient;
		private readonly IExperimentProvider _paymentExperimentProvider;

		public RemotePaymentFactory(string payPalProductId, string fastSpringUrlEnd, double paymentAmount,
			Guid userGuid, string cultureName, string country, IExperimentProvider paymentExperimentProvider,
			IWebPaymentAnalyticsSender webPaymentAnalyticsSender, IEnvironmentProvider environmentProvider,
			IOfferCurrencyProvider currencyProvider, IExtendablePaymentParametersBuilder parametersBuilder,
			IAnalytics analytics, HttpClient httpClient)
		{
			_payPalProductId = payPalProductId;
			_fastSpringUrlEnd = fastSpringUrlEnd;
			_paymentAmount = paymentAmount;
			_userGuid = userGuid;
			_cultureName = cultureName;
			_country = country;
			_paymentExperimentProvider = paymentExperimentProvider;
			_webPaymentAnalyticsSender = webPaymentAnalyticsSender;
			_environmentProvider = environmentProvider;
			_currencyProvider = currencyProvider;
			_parametersBuilder = parametersBuilder;
			_analytics = analytics;
			_httpClient = httpClient;
		}

		public IWebPayment GetPayPalPayment()
		{
			// This provider ignores query parameters, so the server-failure path always yields
			// this fixed address.
			var defaultUriProvider = new DefaultUriProvider(new Uri(PaypalDefaultUriString));
			return new ServerSuppliedPayPalPayment(_payPalProductId,
													_paymentAmount,
													_cultureName,
													_webPaymentAnalyticsSender,
													_environmentProvider,
													_analytics,
													_httpClient,
													_currencyProvider.GetCurrency().ToCurrencyCode(),
													defaultUriProvider);
		}

		public IWebPayment GetCardWebPayment()
		{
			// The retriever wraps the injected experiment provider with storage backed by the
			// current-user registry hive at PaymentByCardExperimentsPath.
			var paymentExperimentRetriever = new FastSpringPaymentExperimentRetriever(_paymentExperimentProvider,
				new PaymentLinkExperimentsStorage(new Regedit(Hive.CurrentUser, PaymentByCardExperimentsPath)));

			var uriProvider = new FastspringUriProvider(_currencyProvider, new Uri(FastspringUriString));
			// _fastSpringUrlEnd becomes RemoteWebPayment's product name, used both in the
			// experiment request and as the fallback path segment. A Guid's string form is never
			// empty, so RemoteWebPayment always computes a referrer here.
			return new RemoteWebPayment(_fastSpringUrlEnd, _paymentAmount, _userGuid.ToString(), _country, paymentExperimentRetriever, _webPaymentAnalyticsSender, uriProvider, _parametersBuilder, _analytics);
		}
	}
}
