/*
 * Analytics event carrying one integer count; no range is checked here.
 */
namespace Analytics.Events.FVD
{
	public class MaxDownloadsCountAtSameTimeEvent : IEvent
	{
		public int Count { get; }

		public MaxDownloadsCountAtSameTimeEvent(int count)
		{
			Count = count;
		}
	}
}
