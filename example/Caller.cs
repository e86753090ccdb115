using System;
using System.Globalization;
using Analytics;
using Common.Experiments.Tools;
using Common.Monetization;
using Common.Tools;
using Common.Tools.Web;
using Monetization.Payments;

namespace Example
{
	/// <summary>
	/// The part that the program hands in to the libraries: it prints what it is given and hands
	/// each event to every analytics sender.
	/// </summary>
	public class Caller : IEnvironmentProvider, IOfferCurrencyProvider, IExecutor, IUrlOpener, IAnalytics,
		IExtendablePaymentParametersBuilder, IWebPaymentAnalyticsSender, ILinkGenerator
	{
		private readonly string _country;
		private readonly IAnalyticsSender[] _analyticsSenders;

		public Caller(string country, params IAnalyticsSender[] analyticsSenders)
		{
			_country = country;
			_analyticsSenders = analyticsSenders;
		}

		/// <summary>
		/// The payment whose link the payment systems open.
		/// </summary>
		public IWebPayment Payment { get; set; }

		public ApplicationEnvironment GetEnvironment() => ApplicationEnvironment.Production;

		public Currency GetCurrency() =>
			new RegionInfo(_country).ISOCurrencySymbol == "EUR" ? Currency.Euro : Currency.Usd;

		public void Execute(Action action) => action();

		public void OpenUrl(Uri uri) => Console.WriteLine("Would open: " + uri.AbsoluteUri);

		public void HandleEvent(IEvent e)
		{
			foreach (var sender in _analyticsSenders)
			{
				sender.Send(e);
			}
		}

		public void AppendExperimentInfo(PaymentExperimentInfo info) =>
			Console.WriteLine($"Experiment info: {info.ProductName} = {info.ExperimentValue}");

		public void Send(Guid paymentSessionId) => Console.WriteLine("Payment analytics: session " + paymentSessionId);

		public string GenerateLinkFor(IPaymentInfo paymentInfo) => Payment.GenerateLink();
	}
}
