/*
 * Analytics event carrying the payment system as a plain string, set once.
 */
namespace Analytics.Events.FVD
{
	public class ClickSubscriptionSixMonthsEvent : IEvent
	{
		public string PaymentSystem { get; }

		public ClickSubscriptionSixMonthsEvent(string paymentSystem)
		{
			PaymentSystem = paymentSystem;
		}
	}
}
