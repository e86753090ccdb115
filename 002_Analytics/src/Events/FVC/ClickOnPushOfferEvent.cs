/*
 * Data-free analytics event; its class alone marks a push offer click.
 */
namespace Analytics.Events.FVC
{
	public class ClickOnPushOfferEvent : IEvent
	{
	}
}
