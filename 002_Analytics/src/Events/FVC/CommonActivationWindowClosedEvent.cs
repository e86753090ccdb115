/*
 * Analytics event carrying one string, the application short name given at construction.
 */
namespace Analytics.Events.FVC
{
	public class CommonActivationWindowClosedEvent : IEvent
	{
		public string ApplicationShortName { get; }

		public CommonActivationWindowClosedEvent(string applicationShortName)
		{
			ApplicationShortName = applicationShortName;
		}
	}
}
