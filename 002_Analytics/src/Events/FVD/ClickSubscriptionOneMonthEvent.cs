/*
 * Analytics event carrying the payment system as a plain string, set once.
 */
namespace Analytics.Events.FVD
{
	public class ClickSubscriptionOneMonthEvent : IEvent
	{
		public string PaymentSystem { get; }

		public ClickSubscriptionOneMonthEvent(string paymentSystem)
		{
			PaymentSystem = paymentSystem;
		}
	}
}
