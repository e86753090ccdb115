/*
 * Data-free analytics event; its class alone marks the tray-opened gift popup.
 */
namespace Analytics.Events.FVC
{
	public class ShowGiftPopupFromTrayEvent : IEvent
	{
	}
}
