/*
 * Adds the payment method string to the origin kept by PremiumPackEventWithOrigin; both are set at
 * construction.
 */
namespace Analytics.Events.FVD
{
	public class PremiumPackUnlimitedClickEvent : PremiumPackEventWithOrigin
	{
		public string PaymentMethod { get; }

		public PremiumPackUnlimitedClickEvent(PremiumPackEventOrigin eventOrigin, string paymentMethod)
			: base(eventOrigin)
		{
			PaymentMethod = paymentMethod;
		}
	}
}
