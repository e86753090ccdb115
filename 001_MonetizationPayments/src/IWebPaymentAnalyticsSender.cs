using System;

namespace Monetization.Payments
{
	/// <summary>
	/// Reports a payment that was started, under its analytics session id.
	/// </summary>
	public interface IWebPaymentAnalyticsSender
	{
		void Send(Guid paymentSessionId);
	}
}
