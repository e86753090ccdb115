/*
 * Carries a wizard session Guid like the other subtitles pack wizard events; only the class
 * differs.
 */
using System;

namespace Analytics.Events.FVC
{
	public class SubtitlesPackShowWizardFromConversionEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public SubtitlesPackShowWizardFromConversionEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
