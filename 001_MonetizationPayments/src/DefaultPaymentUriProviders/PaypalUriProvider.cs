/*
 * Builds a PayPal single-item checkout link from query parameters. Fixed entries set the command,
 * the shipping flag, the currency and a pre-encoded business value. Amount, item name and locale
 * come from the parameters through UrlEncode, and CreateQueryString joins the pairs onto the base
 * path extended with the product name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Tools.Utils;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
	public class PaypalUriProvider : IUriProvider
	{
		private readonly Uri _baseUri;

		public PaypalUriProvider(Uri baseUri)
		{
			_baseUri = baseUri;
		}

		public Uri ProvideUri(PaymentQueryParametersModel queryParameters)
		{
			// currency_code is fixed to USD whatever currency the offer uses.
			var query = new Dictionary<string, string>
			{
				["cmd"] = "_xclick",
				["no_shipping"] = "1",
				["currency_code"] = "USD",
				["amount"] = queryParameters.Price.UrlEncode(),
				["item_name"] = queryParameters.ProductName.UrlEncode(),
				["lc"] = queryParameters.Country.UrlEncode(),
				["business"] = "infinite%40store.example"
			};

			// The referrer goes into custom unencoded and is left out when null or empty.
			if (!string.IsNullOrEmpty(queryParameters.Referrer))
			{
				query["custom"] = queryParameters.Referrer;
			}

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
