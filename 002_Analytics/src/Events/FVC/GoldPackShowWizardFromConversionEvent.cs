/*
 * Carries a wizard session Guid like the other gold pack wizard events; only the class differs.
 */
using System;

namespace Analytics.Events.FVC
{
	public class GoldPackShowWizardFromConversionEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public GoldPackShowWizardFromConversionEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
