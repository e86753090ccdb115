/*
 * Immutable pairing of a payment session ID with the offer being bought.
 */
using System;

namespace Monetization.Payments
{
	public class PaymentInfo : IPaymentInfo
	{
		public PaymentInfo(Guid paymentSessionId, IOffer offer)
		{
			PaymentSessionId = paymentSessionId;
			Offer = offer;
		}

		public Guid PaymentSessionId { get; }

		public IOffer Offer { get; }
	}
}
