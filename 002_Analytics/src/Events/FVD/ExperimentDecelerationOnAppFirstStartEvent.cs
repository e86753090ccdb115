/*
 * Analytics event carrying one string, the experiment variant, set at construction.
 */
namespace Analytics.Events.FVD
{
	public class ExperimentDecelerationOnAppFirstStartEvent : IEvent
	{
		public string Variant { get; }

		public ExperimentDecelerationOnAppFirstStartEvent(string variant)
		{
			Variant = variant;
		}
	}
}
