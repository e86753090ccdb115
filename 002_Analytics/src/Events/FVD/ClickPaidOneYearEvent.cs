/*
 * Analytics event carrying the payment system as a plain string.
 */
namespace Analytics.Events.FVD
{
	public class ClickPaidOneYearEvent : IEvent
	{
		public string PaymentSystem { get; }

		public ClickPaidOneYearEvent(string paymentSystem)
		{
			PaymentSystem = paymentSystem;
		}
	}
}
