using System;
using Common.Monetization;

namespace Monetization.Payments
{
	/// <summary>
	/// A browser payment with its own analytics session id, new for each payment.
	/// </summary>
	public abstract class WebPayment : IWebPayment
	{
		private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;

		protected WebPayment(IWebPaymentAnalyticsSender webPaymentAnalyticsSender)
		{
			_webPaymentAnalyticsSender = webPaymentAnalyticsSender;
			AnalyticSessionGuid = Guid.NewGuid();
		}

		public Guid AnalyticSessionGuid { get; set; }

		public abstract string GenerateLink();

		/// <summary>
		/// The sender may be null, in which case nothing is sent.
		/// </summary>
		public void SendAnalytics()
		{
			_webPaymentAnalyticsSender?.Send(AnalyticSessionGuid);
		}
	}
}
