/*
 * Gold pack wizard event holding the wizard session Guid passed to its constructor.
 */
using System;

namespace Analytics.Events.FVC
{
	public class GoldPackShowWizardFromMenuEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public GoldPackShowWizardFromMenuEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
