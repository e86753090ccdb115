/*
 * Its origin is a plain string, not the PremiumPackEventOrigin the premium pack events use.
 */
namespace Analytics.Events.FVD
{
	public class RemoveBrandingShowPurchaseFormEvent : IEvent
	{
		public string EventOrigin { get; }

		public RemoveBrandingShowPurchaseFormEvent(string eventOrigin)
		{
			EventOrigin = eventOrigin;
		}
	}
}
