/*
 * Holds the wizard session Guid given at construction, readable through IWizardSessionId.
 */
using System;

namespace Analytics.Events.FVC
{
	public class GoldPackShowWizardFromDvdEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public GoldPackShowWizardFromDvdEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
