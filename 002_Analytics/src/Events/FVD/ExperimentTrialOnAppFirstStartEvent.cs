/*
 * Analytics event carrying one string, the experiment variant, set once.
 */
namespace Analytics.Events.FVD
{
	public class ExperimentTrialOnAppFirstStartEvent : IEvent
	{
		public string Variant { get; }

		public ExperimentTrialOnAppFirstStartEvent(string variant)
		{
			Variant = variant;
		}
	}
}
