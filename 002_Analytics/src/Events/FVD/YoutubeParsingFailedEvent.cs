/*
 * Analytics event carrying the failing URL as a string, unvalidated here.
 */
namespace Analytics.Events.FVD
{
	public class YoutubeParsingFailedEvent : IEvent
	{
		public string ErrorUrl { get; }

		public YoutubeParsingFailedEvent(string errorUrl)
		{
			ErrorUrl = errorUrl;
		}
	}
}
