/*
 * Click event for the unlimited purchase option, tagged with its experiment variant.
 */
namespace Analytics.Events.FAC
{
	public class InfinitePackFastSpringUnlimitedClickEvent : IEvent
	{
		public string ExperimentVariant { get; }

		public InfinitePackFastSpringUnlimitedClickEvent(string experimentVariant)
		{
			ExperimentVariant = experimentVariant;
		}
	}
}
