/*
 * Data-free analytics event; its class alone marks a default card link.
 */
namespace Analytics.Events.FVC
{
	public class DefaultCardPaymentLinkGeneratedEvent : IEvent
	{
	}
}
