/*
 * Holds the wizard session Guid given at construction, readable through IWizardSessionId
 * interface.
 */
using System;

namespace Analytics.Events.FVC
{
	public class SubtitlesPackShowWizardFromEditorEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public SubtitlesPackShowWizardFromEditorEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
