/*
 * Analytics event holding the wizard session Guid, set once and exposed through IWizardSessionId.
 */
using System;

namespace Analytics.Events.FVC
{
	public class SubtitlesPackShowWizardEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public SubtitlesPackShowWizardEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
