/*
 * Analytics event carrying the payment system as a plain string.
 */
namespace Analytics.Events.FVD
{
	public class ClickPaidUnlimitedEvent : IEvent
	{
		public string PaymentSystem { get; }

		public ClickPaidUnlimitedEvent(string paymentSystem)
		{
			PaymentSystem = paymentSystem;
		}
	}
}
