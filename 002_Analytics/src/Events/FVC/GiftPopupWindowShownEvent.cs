/*
 * Data-free analytics event; its class alone marks the gift popup shown.
 */
namespace Analytics.Events.FVC
{
	public class GiftPopupWindowShownEvent : IEvent
	{
	}
}
