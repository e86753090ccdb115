/*
 * Analytics event carrying one source string, set once at construction.
 */
namespace Analytics.Events.FVD
{
	public class TrialClickRegisterEvent : IEvent
	{
		public string Source { get; }

		public TrialClickRegisterEvent(string source)
		{
			Source = source;
		}
	}
}
