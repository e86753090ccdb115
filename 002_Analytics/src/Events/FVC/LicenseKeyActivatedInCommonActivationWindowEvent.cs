/*
 * Carries the application short name, the same single field that CommonActivationWindowClosedEvent
 * holds.
 */
namespace Analytics.Events.FVC
{
	public class LicenseKeyActivatedInCommonActivationWindowEvent : IEvent
	{
		public string ApplicationShortName { get; }

		public LicenseKeyActivatedInCommonActivationWindowEvent(string applicationShortName)
		{
			ApplicationShortName = applicationShortName;
		}
	}
}
