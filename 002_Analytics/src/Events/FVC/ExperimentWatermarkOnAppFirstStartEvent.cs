/*
 * Analytics event carrying one string, the case name, set once at construction.
 */
namespace Analytics.Events.FVC
{
	public class ExperimentWatermarkOnAppFirstStartEvent : IEvent
	{
		public string CaseName { get; }

		public ExperimentWatermarkOnAppFirstStartEvent(string caseName)
		{
			CaseName = caseName;
		}
	}
}
