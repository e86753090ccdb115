/*
 * Fetches a PayPal payment link from a server endpoint and falls back to an IUriProvider when the
 * request fails. GenerateLink chooses the production or staging endpoint and derives a country
 * from the culture name through ExtractCountryCode and then ConvertToPayPalCountry. It fills
 * price, country, custom data, product and currency into the template and reads the response body
 * as the link.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Analytics;
using Analytics.Events.FVC;
using Common.Tools;
using Common.Tools.Web;
using Monetization.Payments.DefaultPaymentUriProviders;
using System;

namespace Monetization.Payments
{
	public class ServerSuppliedPayPalPayment : WebPayment
	{
		private const string UrlBase =
			"https://pay.store.example/paypal_payment_url_provider.php?price={0}&country={1}&custom={2}&product_name={3}&currency={4}";

		private const string UrlBaseStaging =
			"http://staging-pay.store.example/paypal_payment_url_provider.php?price={0}&country={1}&custom={2}&product_name={3}&currency={4}";

		private readonly string _productId;
		private readonly double _paymentAmount;
		private readonly string _cultureName;
		private readonly IEnvironmentProvider _environmentProvider;
		private readonly IAnalytics _analytics;
		private readonly HttpClient _httpClient;
		private readonly string _currency;
		private readonly IUriProvider _uriProvider;

		public ServerSuppliedPayPalPayment(
			string productId,
			double paymentAmount,
			string cultureName,
			IWebPaymentAnalyticsSender webPaymentAnalyticsSender,
			IEnvironmentProvider environmentProvider,
			IAnalytics analytics,
			HttpClient httpClient,
			string currency,
			IUriProvider uriProvider)
			: base(webPaymentAnalyticsSender)
		{
			// The analytics session GUID is reset to empty here, so the custom value carries
			// Guid.Empty unless it is assigned after construction.
			AnalyticSessionGuid = Guid.Empty;
			_productId = productId;
			_paymentAmount = paymentAmount;
			_cultureName = cultureName;
			_environmentProvider = environmentProvider;
			_analytics = analytics;
			_httpClient = httpClient;
			_currency = currency;
			_uriProvider = uriProvider;
		}

		public override string GenerateLink()
		{
			var paymentUrl = _environmentProvider.GetEnvironment() == ApplicationEnvironment.Production ? UrlBase : UrlBaseStaging;
			var countryCode = ConvertToPayPalCountry(ExtractCountryCode(_cultureName));
			var customString = ObjectToBase64EncodedJsonSerializator.Serialize(new {ID = AnalyticSessionGuid.ToString()});

			var uri = string.Format(paymentUrl, _paymentAmount.ToString(CultureInfo.InvariantCulture), countryCode,
				customString, _productId, _currency);

			var link = string.Empty;
			try
			{
				// Without an injected client, a new one with ProgramIdentificatorHandler is
				// created for this call. The response body is returned as the link as it is, so an
				// empty body gives an empty link.
				link = (_httpClient ?? new HttpClient(new ProgramIdentificatorHandler())).GetStringAsync(uri).Result;
			}
			catch (Exception exception) when (exception.InnerException is HttpRequestException ||
			                                  exception.InnerException is TaskCanceledException)
			{
				// Only HTTP and cancellation failures reach this point, and the fallback receives
				// empty parameters; the DefaultUriProvider wired by RemotePaymentFactory ignores
				// them and returns its fixed link.
				var queryParams = new PaymentQueryParametersModel();
				link = _uriProvider.ProvideUri(queryParams).AbsoluteUri;
				_analytics?.HandleEvent(new DefaultPaypalPaymentLinkGeneratedEvent());
			}

			return link;
		}

		private string ConvertToPayPalCountry(string twoLettersCountryCode)
		{
			// Null and codes without a mapping pass through unchanged; a null country becomes an
			// empty segment in string.Format.
			if (twoLettersCountryCode == null || !_convertToPayPalCountryCodes.ContainsKey(twoLettersCountryCode))
			{
				return twoLettersCountryCode;
			}
			return _convertToPayPalCountryCodes[twoLettersCountryCode];
		}

		private string ExtractCountryCode(string cultureName)
		{
			if (string.IsNullOrEmpty(cultureName))
			{
				return null;
			}
			// Longer names need an uppercase pair after a hyphen: "en-US" gives "US", while
			// "en-us" gives null. Names of two letters or fewer are uppercased, so "da" gives
			// "DA", which is then mapped.
			if (cultureName.Length > 2)
			{
				var match = Regex.Match(cultureName, @"-([A-Z]{2})");
				if(match.Success)
				{
					return match.Groups[1].Value;
				}
				return null;
			}
			return cultureName.ToUpperInvariant();
		}

		/// <summary>
		/// Two codes are remapped, and every other code is kept.
		/// </summary>
		private readonly Dictionary<string, string> _convertToPayPalCountryCodes = new Dictionary<string, string>
		{
			{"UK", "UA"},
			{"DA", "DK"}
		};
	}
}
