/*
 * Data-free analytics event; its class alone marks the push offer shown.
 */
namespace Analytics.Events.FVC
{
	public class ShowPushOfferEvent : IEvent
	{
	}
}
