/*
 * Only passes the event origin to its base; it adds no data.
 */
namespace Analytics.Events.FVD
{
	public class PremiumPackShowPurchaseFormEvent : PremiumPackEventWithOrigin
	{
		public PremiumPackShowPurchaseFormEvent(PremiumPackEventOrigin eventOrigin)
			: base(eventOrigin)
		{
		}
	}
}
