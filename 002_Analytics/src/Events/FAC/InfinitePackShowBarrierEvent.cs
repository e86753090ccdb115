/*
 * Barrier-shown event tagged only with its experiment variant.
 */
namespace Analytics.Events.FAC
{
	public class InfinitePackShowBarrierEvent : IEvent
	{
		public string ExperimentVariant { get; }

		public InfinitePackShowBarrierEvent(string experimentVariant)
		{
			ExperimentVariant = experimentVariant;
		}
	}
}
