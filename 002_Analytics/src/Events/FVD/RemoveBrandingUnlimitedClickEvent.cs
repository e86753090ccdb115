/*
 * Analytics event carrying the payment method string; unlike the premium pack clicks, no origin.
 */
namespace Analytics.Events.FVD
{
	public class RemoveBrandingUnlimitedClickEvent : IEvent
	{
		public string PaymentMethod { get; }

		public RemoveBrandingUnlimitedClickEvent(string paymentMethod)
		{
			PaymentMethod = paymentMethod;
		}
	}
}
