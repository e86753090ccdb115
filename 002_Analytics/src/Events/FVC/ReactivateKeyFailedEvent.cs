/*
 * Data-free analytics event; its class alone marks the failed reactivation.
 */
namespace Analytics.Events.FVC
{
	public class ReactivateKeyFailedEvent : IEvent
	{
	}
}
