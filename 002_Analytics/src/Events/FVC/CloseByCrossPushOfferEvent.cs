/*
 * Data-free analytics event; its class alone marks the push offer closed by the cross.
 */
namespace Analytics.Events.FVC
{
	public class CloseByCrossPushOfferEvent : IEvent
	{
	}
}
