/*
 * Analytics event carrying one string, the experiment variant given at construction.
 */
namespace Analytics.Events.FVC
{
	public class ExperimentGiftOnFirstStartEvent : IEvent
	{
		public string Variant { get; }

		public ExperimentGiftOnFirstStartEvent(string variant)
		{
			Variant = variant;
		}
	}
}
