/*
 * Analytics event carrying one string, the experiment variant, set at construction.
 */
namespace Analytics.Events.FVD
{
	public class ExperimentSubscriptionOnAppFirstStartEvent : IEvent
	{
		public string Variant { get; }

		public ExperimentSubscriptionOnAppFirstStartEvent(string variant)
		{
			Variant = variant;
		}
	}
}
