/*
 * Identifies a payment attempt by session ID together with its offer.
 */
using System;

namespace Monetization.Payments
{
	public interface IPaymentInfo
	{
		Guid PaymentSessionId { get; } 

		IOffer Offer { get; }
	}
}
