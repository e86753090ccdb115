// Stand-in for the servers that the three parts call over HTTP and that can't be reached here:
// the store's PayPal link endpoint, the store's card-link experiment service, the app-settings
// server, Google Analytics' collect endpoint and Amplitude's HTTP API. Build an HttpClient on it.
// Each server is written from what the parts send and read; any other host fails as an
// unreachable host does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Stubs.Servers
{
	public class StandInServers : HttpMessageHandler
	{
		private const string ExperimentHeader = "X-Experiment";
		private static readonly string[] ExperimentVariants = { "A", "B" };

		/// <summary>
		/// The analytics switches that the app-settings server hands out.
		/// </summary>
		public bool AllowedSendToServer { get; set; } = true;

		public int ChunkSize { get; set; } = 100;

		/// <summary>
		/// When false, every host fails as an unreachable one does.
		/// </summary>
		public bool Reachable { get; set; } = true;

		/// <summary>
		/// How long every server takes before it answers, as a slow server does.
		/// </summary>
		public TimeSpan Delay { get; set; } = TimeSpan.Zero;

		/// <summary>
		/// The form fields of each hit Google Analytics received, in order.
		/// </summary>
		public List<IDictionary<string, string>> GoogleAnalyticsHits { get; } = new List<IDictionary<string, string>>();

		/// <summary>
		/// The form fields (api_key, event) of each post Amplitude received, in order.
		/// </summary>
		public List<IDictionary<string, string>> AmplitudePosts { get; } = new List<IDictionary<string, string>>();

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			await Task.Delay(Delay, cancellationToken);
			var uri = request.RequestUri;
			var query = Parse(uri.Query.TrimStart('?'), Uri.UnescapeDataString);
			switch (Reachable ? uri.Host + uri.AbsolutePath : string.Empty)
			{
				case "pay.store.example/paypal_payment_url_provider.php":
					return PayPalLink("www.paypal.com", query);
				case "staging-pay.store.example/paypal_payment_url_provider.php":
					return PayPalLink("www.sandbox.paypal.com", query);
				case "direct.store.example/payment":
					return CardLink("obsania", request, query);
				case "staging-direct.store.example/payment":
					return CardLink("obsaniatest", request, query);
				case "appsettings.example/fvc/analytics.php":
				case "staging-appsettings.example/fvc/analytics.php":
					return new HttpResponseMessage(HttpStatusCode.OK)
					{
						Content = new StringContent(string.Format(CultureInfo.InvariantCulture,
							"{{\"UserBehaviour\": {{\"AllowedSendToServer\": {0}, \"ChunkSize\": {1}}}}}",
							AllowedSendToServer ? "true" : "false", ChunkSize))
					};
				case "www.google-analytics.com/collect":
					return await Keep(GoogleAnalyticsHits, request);
				case "api.amplitude.com/httpapi":
					return await Keep(AmplitudePosts, request);
				default:
					throw new HttpRequestException("No such host is known: " + uri.Host);
			}
		}

		/// <summary>
		/// A PayPal checkout link, as plain text, for the price, country, custom value, product and
		/// currency that the query names.
		/// </summary>
		private static HttpResponseMessage PayPalLink(string payPalHost, IDictionary<string, string> query)
		{
			var link = $"https://{payPalHost}/cgi-bin/webscr?cmd=_xclick&business=infinite%40store.example" +
						$"&item_name={Escape(query, "product_name")}&amount={Escape(query, "price")}" +
						$"&lc={Escape(query, "country")}&currency_code={Escape(query, "currency")}" +
						$"&custom={Escape(query, "custom")}&no_shipping=1";
			return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(link) };
		}

		/// <summary>
		/// Redirects to the product's FastSpring page under the variant that the request names,
		/// else under one assigned from its referrer.
		/// </summary>
		private static HttpResponseMessage CardLink(string store, HttpRequestMessage request, IDictionary<string, string> query)
		{
			var variant = request.Headers.TryGetValues(ExperimentHeader, out var values)
				? values.First()
				: ExperimentVariants[Value(query, "referrer").Sum(c => c) % ExperimentVariants.Length];
			var cents = Math.Round(double.Parse(Value(query, "price"), CultureInfo.InvariantCulture) * 100);
			var response = new HttpResponseMessage(HttpStatusCode.MovedPermanently);
			response.Headers.Add(ExperimentHeader, variant);
			response.Headers.Location = new Uri($"https://sites.fastspring.com/{store}/product/{Escape(query, "productName")}" +
				$"?tags=total={cents},variant={variant}&referrer={Escape(query, "referrer")}");
			return response;
		}

		private static async Task<HttpResponseMessage> Keep(List<IDictionary<string, string>> received, HttpRequestMessage request)
		{
			var fields = Parse(await request.Content.ReadAsStringAsync(), WebUtility.UrlDecode);
			lock (received)
			{
				received.Add(fields);
			}
			return new HttpResponseMessage(HttpStatusCode.OK);
		}

		private static IDictionary<string, string> Parse(string text, Func<string, string> decode)
		{
			return text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(pair => pair.Split(new[] { '=' }, 2))
				.ToDictionary(pair => decode(pair[0]), pair => pair.Length > 1 ? decode(pair[1]) : string.Empty);
		}

		private static string Value(IDictionary<string, string> query, string name)
		{
			return query.TryGetValue(name, out var value) ? value : string.Empty;
		}

		private static string Escape(IDictionary<string, string> query, string name)
		{
			return Uri.EscapeDataString(Value(query, name));
		}
	}
}
