/*
 * Runs one pass of the payment and analytics libraries over an HttpClient built on StandInServers,
 * so every request is answered in-process and recorded. Main reads price, country and culture from
 * the arguments and passes one Caller object to the factory and to both payment systems wherever
 * they take a collaborator. It pays the same offer by card and then by PayPal through one
 * RemotePaymentFactory, then sends a few events. Calling HandleApplicationShutdown on the Google
 * Analytics sender before reading the recorded lists lets its pending posts finish, so the printed
 * hits are complete.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Analytics.Amplitude;
using Analytics.Amplitude.Tools;
using Analytics.Events.FVC;
using Analytics.Google;
using Monetization.Payments;
using Monetization.Payments.PaymentExperiment;
using Stubs.Servers;

namespace Example
{
	/// <summary>
	/// Pays for a pack by card and by PayPal, then sends a few analytics events, all against the
	/// stand-in servers. Arguments: [price] [country] [culture].
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			// The invariant culture makes "29.99" read the same on any machine; a missing argument
			// gives 29.99, and a malformed one throws FormatException.
			var price = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : 29.99;
			var country = args.Length > 1 ? args[1] : "US";
			var culture = args.Length > 2 ? args[2] : "en-US";

			var servers = new StandInServers();
			var httpClient = new HttpClient(servers);
			// The cohort is taken from the local start time; AnalyticsTests shows a 2024-01-10
			// start giving day 10.01.2024 and week 08.01.2024-14.01.2024.
			var cohort = new CohortProvider(DateTime.Now);
			var googleAnalytics = new GoogleAnalyticsSender(httpClient, Guid.NewGuid().ToString());
			var amplitude = new AmplitudeAnalyticsSender("example-api-key", new CommonAmplitudeEventParameters
			{
				UserId = Environment.UserName,
				SessionId = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
				CohortDay = cohort.GetCohortDay(),
				CohortWeek = cohort.GetCohortWeek(),
				Language = culture,
				Country = country,
				AppVersion = "1.0"
			}, httpClient);
			var caller = new Caller(country, googleAnalytics, amplitude);

			var factory = new RemotePaymentFactory("infinite_pack_unlimited", "infinitepackunlimited", price, Guid.NewGuid(),
				culture, country, new RemotePaymentExperimentProvider(caller, httpClient), caller, caller, caller, caller,
				caller, httpClient);
			// The offer uses the factory's price and the caller's currency, so the link and the
			// offer agree.
			var offer = new Offer(price, Products.InfinitePackUnlimited, OfferType.Unlimited, caller.GetCurrency());

			Console.WriteLine("Card payment:");
			// Pay reads the AnalyticSessionGuid of the payment just built, which the PaymentInfo
			// carries to the link, the analytics send and the opened URL.
			caller.Payment = factory.GetCardWebPayment();
			new FastSpringSystem(caller, caller, caller, caller).Pay(new PaymentInfo(caller.Payment.AnalyticSessionGuid, offer));

			Console.WriteLine("PayPal payment:");
			caller.Payment = factory.GetPayPalPayment();
			new PayPalSystem(caller, caller, caller, caller).Pay(new PaymentInfo(caller.Payment.AnalyticSessionGuid, offer));

			var wizardSessionId = Guid.NewGuid();
			caller.HandleEvent(new FvcOpenedEvent());
			caller.HandleEvent(new GoldPackShowWizardFromMenuEvent(wizardSessionId));
			caller.HandleEvent(new GoldPackShowWizardFromMenuEvent(wizardSessionId));
			// This waits for Google Analytics posts still in flight, so GoogleAnalyticsHits is
			// complete before the loop below reads it.
			googleAnalytics.HandleApplicationShutdown();

			Console.WriteLine("Google Analytics received:");
			foreach (var hit in servers.GoogleAnalyticsHits)
			{
				// Each hit prints as its form fields rejoined with "&" in the order they were
				// parsed, as in "v=1&tid=...&cid=...".
				Console.WriteLine("  " + string.Join("&", hit.Select(field => field.Key + "=" + field.Value)));
			}
			Console.WriteLine("Amplitude received:");
			foreach (var post in servers.AmplitudePosts)
			{
				// Only the JSON event field is printed; the api_key field of each post is left
				// out.
				Console.WriteLine("  " + post["event"]);
			}
		}
	}
}
