/*
 * Analytics event carrying one string, the experiment variant, set once at construction.
 */
namespace Analytics.Events.FVD
{
	public class ExperimentSubscriptionThreePricesOnAppFirstStartEvent : IEvent
	{
		public string Variant { get; }

		public ExperimentSubscriptionThreePricesOnAppFirstStartEvent(string variant)
		{
			Variant = variant;
		}
	}
}
