/*
 * Analytics event carrying two strings given at construction: the short app name and the app
 * version.
 */
namespace Analytics.Events.FVD
{
	public class ApplicationLaunchEvent : IEvent
	{
		public string ShortAppName { get; }
		public string AppVersion { get; }

		public ApplicationLaunchEvent(string shortAppName, string appVersion)
		{
			ShortAppName = shortAppName;
			AppVersion = appVersion;
		}
	}
}
