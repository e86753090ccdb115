/*
 * Subtitles pack wizard event holding the wizard session Guid passed to its constructor.
 */
using System;

namespace Analytics.Events.FVC
{
	public class SubtitlesPackShowWizardFromMenuEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public SubtitlesPackShowWizardFromMenuEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
