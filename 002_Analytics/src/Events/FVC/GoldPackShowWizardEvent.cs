/*
 * Analytics event holding the wizard session Guid, set once and exposed through IWizardSessionId.
 */
using System;

namespace Analytics.Events.FVC
{
	public class GoldPackShowWizardEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public GoldPackShowWizardEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
