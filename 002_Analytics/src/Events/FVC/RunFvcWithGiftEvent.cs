/*
 * Data-free analytics event; the class name alone carries its meaning.
 */
namespace Analytics.Events.FVC
{
	public class RunFvcWithGiftEvent : IEvent
	{
	}
}
