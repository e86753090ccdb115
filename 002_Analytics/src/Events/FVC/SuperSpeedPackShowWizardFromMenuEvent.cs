/*
 * Unlike the other show-wizard events, it carries no wizard session Guid.
 */
namespace Analytics.Events.FVC
{
	public class SuperSpeedPackShowWizardFromMenuEvent : IEvent
	{
	}
}
