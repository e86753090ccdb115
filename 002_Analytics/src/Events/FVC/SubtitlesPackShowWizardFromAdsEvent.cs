/*
 * Same data as SubtitlesPackShowWizardEvent, a wizard session Guid; only the class differs.
 */
using System;

namespace Analytics.Events.FVC
{
	public class SubtitlesPackShowWizardFromAdsEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public SubtitlesPackShowWizardFromAdsEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
