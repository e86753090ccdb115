/*
 * Builds the FastSpring fallback product link from query parameters, with the euro extras decided
 * by the currency that IOfferCurrencyProvider returns at call time. ProvideUri fills a key-value
 * map, URL-encodes only the tags entry, joins the pairs with CreateQueryString and appends the
 * product name to the base path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Tools.Utils;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
	public class FastspringUriProvider : IUriProvider
	{
		private readonly IOfferCurrencyProvider _currencyProvider;
		private readonly Uri _baseUri;

		public FastspringUriProvider(IOfferCurrencyProvider currencyProvider, Uri baseUri)
		{
			_currencyProvider = currencyProvider;
			_baseUri = baseUri;
		}

		public Uri ProvideUri(PaymentQueryParametersModel queryParameters)
		{
			var currency = _currencyProvider.GetCurrency();

			var query = new Dictionary<string, string>
			{
				["tags"] = $"total={queryParameters.Price}"
			};

			// For Euro, tags gets a second total: Price "1999" gives "total=1999,total_eur=1999".
			// Price is written as given, and RemoteWebPayment passes it in cents.
			if (currency == Currency.Euro)
			{
				query["tags"] += $",total_eur={queryParameters.Price}";
			}

			if (!string.IsNullOrEmpty(queryParameters.Referrer))
			{
				query["referrer"] = queryParameters.Referrer;
			}

			if (currency == Currency.Euro)
			{
				query.Add("currency", currency.ToCurrencyCode());
			}

			// Only tags goes through UrlEncode; referrer and currency are written into the query
			// unchanged.
			query["tags"] = query["tags"].UrlEncode();
			var queryString = CreateQueryString(query);

			var uriBuilder = new UriBuilder(_baseUri)
			{
				Path = Path.Combine(_baseUri.LocalPath, queryParameters.ProductName),
				Query = queryString
			};

			return uriBuilder.Uri;
		}

		private string CreateQueryString(Dictionary<string, string> queryDict)
		{
			return string.Join("&", queryDict.Select(s => $"{s.Key}={s.Value}"));
		}
	}

}
