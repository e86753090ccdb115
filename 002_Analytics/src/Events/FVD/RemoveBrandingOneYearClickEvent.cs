/*
 * Analytics event carrying the payment method string; unlike the premium pack clicks, no origin.
 */
namespace Analytics.Events.FVD
{
	public class RemoveBrandingOneYearClickEvent : IEvent
	{
		public string PaymentMethod { get; }

		public RemoveBrandingOneYearClickEvent(string paymentMethod)
		{
			PaymentMethod = paymentMethod;
		}
	}
}
