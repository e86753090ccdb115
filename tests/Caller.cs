/*
 * Implements every contract the payment and analytics libraries take from the program in one
 * recording object, so a test can pass the same instance for each and assert on the order of
 * calls. Link making, analytics sends, executor runs and URL opens go into Calls as text, and
 * events and experiment infos go into their own lists. The settable Environment, Currency and Link
 * properties steer what the libraries see.
 */
using System;
using System.Collections.Generic;
using Analytics;
using Common.Experiments.Tools;
using Common.Tools;
using Common.Tools.Web;
using Monetization.Payments;

namespace Tests
{
	/// <summary>
	/// What the program hands in to the libraries, recording each call in order.
	/// </summary>
	public class Caller : IEnvironmentProvider, IOfferCurrencyProvider, IExecutor, IUrlOpener, IAnalytics,
		IExtendablePaymentParametersBuilder, IWebPaymentAnalyticsSender, ILinkGenerator
	{
		public ApplicationEnvironment Environment { get; set; } = ApplicationEnvironment.Production;
		public Currency Currency { get; set; } = Currency.Usd;
		public Func<IPaymentInfo, string> Link { get; set; } = info => "https://pay.example/" + info.Offer.Product;
		public List<string> Calls { get; } = new List<string>();
		public List<IEvent> Events { get; } = new List<IEvent>();
		public List<PaymentExperimentInfo> ExperimentInfos { get; } = new List<PaymentExperimentInfo>();

		public ApplicationEnvironment GetEnvironment() => Environment;
		public Currency GetCurrency() => Currency;
		public void HandleEvent(IEvent e) => Events.Add(e);
		public void AppendExperimentInfo(PaymentExperimentInfo info) => ExperimentInfos.Add(info);
		public void Send(Guid paymentSessionId) => Calls.Add("analytics " + paymentSessionId);
		public void OpenUrl(Uri uri) => Calls.Add("open " + uri.AbsoluteUri);

		public void Execute(Action action)
		{
			Calls.Add("execute");
			// The action runs at once on the calling thread after "execute" is recorded, so
			// anything it records, such as "open ...", comes after it.
			action();
		}

		public string GenerateLinkFor(IPaymentInfo paymentInfo)
		{
			// "link" is recorded before Link runs, so it appears even when Link throws.
			Calls.Add("link");
			return Link(paymentInfo);
		}
	}
}
