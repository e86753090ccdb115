/*
 * Tests RemotePaymentFactory against StandInServers and the current user's registry. Card links
 * come from the experiment service, whose variant is stored in the registry and sent back later;
 * PayPal links come from the environment's endpoint with the culture's country. When the servers
 * are unreachable, a locally built card link or the default PayPal link is used, and an event
 * records the fallback. The registry outlives a test run, so the first test clears its value
 * before starting.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Analytics.Events.FVC;
using Common.Tools;
using Microsoft.Win32;
using Monetization.Payments;
using Monetization.Payments.PaymentExperiment;
using Stubs.Servers;
using Xunit;

namespace Tests
{
	public class RemotePaymentFactoryTests
	{
		/// <summary>
		/// The registry key under the current user where the card experiment variant is stored, one
		/// value per product name.
		/// </summary>
		private const string CardExperimentsPath = @"Software\Dravoto\DravotoVideoConverter\Payments\Card";
		private const string Product = "tests-pack";

		private readonly StandInServers _servers = new StandInServers();
		private readonly Caller _caller = new Caller();

		/// <summary>
		/// Each factory gets a new HttpClient but shares the servers and _caller, so recorded calls
		/// build up across the factories of one test.
		/// </summary>
		private RemotePaymentFactory Factory(string culture = "en-US")
		{
			var httpClient = new HttpClient(_servers);
			return new RemotePaymentFactory("pack_id", Product, 29.99, Guid.NewGuid(), culture, "US",
				new RemotePaymentExperimentProvider(_caller, httpClient), _caller, _caller, _caller, _caller, _caller, httpClient);
		}

		/// <summary>
		/// Builds the expected referrer, Base64 of the UTF-8 JSON {"ID":"&lt;guid&gt;"}.
		/// </summary>
		private static string Referrer(Guid sessionId) =>
			Convert.ToBase64String(Encoding.UTF8.GetBytes($"{{\"ID\":\"{sessionId}\"}}"));

		[Fact]
		public void CardLinkComesFromTheExperimentServiceAndItsVariantIsKeptAndSentBack()
		{
			// Deletes any stored variant, with no error if it is absent, so the service assigns a
			// fresh one.
			Registry.CurrentUser.CreateSubKey(CardExperimentsPath).DeleteValue(Product, false);

			var payment = Factory().GetCardWebPayment();
			var link = payment.GenerateLink();
			payment.SendAnalytics();

			// The server picks the variant from the sum of the referrer's characters, so the test
			// reads it back instead of fixing it.
			var variant = _caller.ExperimentInfos.Single().ExperimentValue;
			Assert.Equal(Product, _caller.ExperimentInfos.Single().ProductName);
			Assert.Equal($"https://sites.fastspring.com/obsania/product/{Product}?tags=total=2999,variant={variant}" +
				$"&referrer={Uri.EscapeDataString(Referrer(payment.AnalyticSessionGuid))}", link);
			Assert.Equal(new[] { "analytics " + payment.AnalyticSessionGuid }, _caller.Calls);
			Assert.Equal(variant, new Regedit(Hive.CurrentUser, CardExperimentsPath).GetValue(Product));

			// Once the stored value is changed, the next card link carries "Kept" instead of a
			// newly assigned variant.
			new Regedit(Hive.CurrentUser, CardExperimentsPath).SetValue(Product, "Kept");
			Assert.Contains("variant=Kept&", Factory().GetCardWebPayment().GenerateLink());
			Assert.Equal("Kept", _caller.ExperimentInfos.Last().ExperimentValue);
			Assert.Empty(_caller.Events);
		}

		[Fact]
		public void CardLinkWithoutExperimentServiceIsBuiltLocally()
		{
			// With no service, the link is built locally: tags are percent-encoded and euro adds
			// total_eur and currency=EUR.
			_servers.Reachable = false;
			_caller.Currency = Currency.Euro;

			var payment = Factory().GetCardWebPayment();

			Assert.Equal($"https://sites.fastspring.com/obsania/product/{Product}?tags=total%3D2999%2Ctotal_eur%3D2999" +
				$"&referrer={Referrer(payment.AnalyticSessionGuid)}&currency=EUR", payment.GenerateLink());
			Assert.IsType<DefaultCardPaymentLinkGeneratedEvent>(_caller.Events.Single());
			// The fallback is recorded as the experiment value "Default_link".
			Assert.Equal("Default_link", _caller.ExperimentInfos.Single().ExperimentValue);
		}

		[Theory]
		[InlineData(ApplicationEnvironment.Production, "de-AT", "www.paypal.com", "AT")]
		[InlineData(ApplicationEnvironment.Staging, "uk", "www.sandbox.paypal.com", "UA")]
		[InlineData(ApplicationEnvironment.Production, "en-us", "www.paypal.com", "")]
		public void PayPalLinkComesFromTheEndpointOfTheEnvironmentWithTheCultureCountry(ApplicationEnvironment environment,
			string culture, string payPalHost, string country)
		{
			_caller.Environment = environment;

			var link = Factory(culture).GetPayPalPayment().GenerateLink();

			Assert.Equal($"https://{payPalHost}/cgi-bin/webscr?cmd=_xclick&business=infinite%40store.example" +
				$"&item_name=pack_id&amount=29.99&lc={country}&currency_code=USD" +
				$"&custom={Uri.EscapeDataString(Referrer(Guid.Empty))}&no_shipping=1", link);
			Assert.Empty(_caller.Events);
		}

		[Fact]
		public void PayPalLinkWithoutEndpointIsTheDefaultLink()
		{
			_servers.Reachable = false;

			var link = Factory().GetPayPalPayment().GenerateLink();

			// The default link's amount is 99, not the factory's 29.99, and it carries no custom
			// value.
			Assert.Equal("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=megapack%40store.example" +
				"&item_name=Dravoto+Video+Converter+Mega+Pack+Unlimited&amount=99&lc=US&no_shipping=1&currency_code=USD", link);
			Assert.IsType<DefaultPaypalPaymentLinkGeneratedEvent>(_caller.Events.Single());
		}
	}
}
