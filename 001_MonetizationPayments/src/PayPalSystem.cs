/*
 * Opens a PayPal link. Pay first builds the link synchronously through ILinkGenerator and reports
 * the session ID to the optional analytics sender. Only then does it let IExecutor run the URL
 * opening.
 */
using System;
using Common.Tools;
using Common.Tools.Web;

namespace Monetization.Payments
{
	public class PayPalSystem : IPaymentSystem
	{
		private readonly IExecutor _executor;
		private readonly IUrlOpener _urlOpener;
		private readonly ILinkGenerator _linkGenerator;
		private readonly IWebPaymentAnalyticsSender _paymentAnalyticsSender;

		public PayPalSystem(IExecutor executor, IUrlOpener urlOpener, ILinkGenerator linkGenerator, IWebPaymentAnalyticsSender paymentAnalyticsSender)
		{
			_executor = executor;
			_urlOpener = urlOpener;
			_linkGenerator = linkGenerator;
			_paymentAnalyticsSender = paymentAnalyticsSender;
		}

		public void Pay(IPaymentInfo paymentInfo)
		{
			var paymentLink = _linkGenerator.GenerateLinkFor(paymentInfo);
			_paymentAnalyticsSender?.Send(paymentInfo.PaymentSessionId);

			_executor.Execute(() =>
			{
				// A link that is not an absolute URI makes the Uri constructor throw inside the
				// executed action.
				_urlOpener.OpenUrl(new Uri(paymentLink));
			});
		}
	}
}
