/*
 * Adds the payment method string to the origin kept by PremiumPackEventWithOrigin; both are set at
 * construction.
 */
namespace Analytics.Events.FVD
{
	public class PremiumPackOneYearClickEvent : PremiumPackEventWithOrigin
	{
		public string PaymentMethod { get; }

		public PremiumPackOneYearClickEvent(PremiumPackEventOrigin eventOrigin, string paymentMethod)
			: base(eventOrigin)
		{
			PaymentMethod = paymentMethod;
		}
	}
}
