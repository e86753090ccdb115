/*
 * Analytics event carrying one source string, set once at construction.
 */
namespace Analytics.Events.FVD
{
	public class TrialShowBannerEvent : IEvent
	{
		public string Source { get; }

		public TrialShowBannerEvent(string source)
		{
			Source = source;
		}
	}
}
