/*
 * Analytics event carrying the integer rate; no range is checked here.
 */
namespace Analytics.Events.FVC
{
	public class FeedbackSentEvent : IEvent
	{
		public int Rate { get; }

		public FeedbackSentEvent(int rate)
		{
			Rate = rate;
		}
	}
}
