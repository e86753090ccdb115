/*
 * Analytics event carrying the payment system as a plain string, set once.
 */
namespace Analytics.Events.FVD
{
	public class ClickSubscriptionUnlimitedEvent : IEvent
	{
		public string PaymentSystem { get; }

		public ClickSubscriptionUnlimitedEvent(string paymentSystem)
		{
			PaymentSystem = paymentSystem;
		}
	}
}
