/*
 * Data-free analytics event; its class alone marks the gift popup closed by the cross.
 */
namespace Analytics.Events.FVC
{
	public class CloseGiftPopupByCrossEvent : IEvent
	{
	}
}
