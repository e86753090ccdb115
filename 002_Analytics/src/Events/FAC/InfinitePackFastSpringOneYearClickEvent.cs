/*
 * Click event for this purchase option, tagged with its experiment variant.
 */
namespace Analytics.Events.FAC
{
	public class InfinitePackFastSpringOneYearClickEvent : IEvent
	{
		public string ExperimentVariant { get; }

		public InfinitePackFastSpringOneYearClickEvent(string experimentVariant)
		{
			ExperimentVariant = experimentVariant;
		}
	}
}
