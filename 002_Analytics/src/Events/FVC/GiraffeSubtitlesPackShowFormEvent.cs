/*
 * Holds the wizard session Guid passed to its constructor, readable through IWizardSessionId and
 * set only once.
 */
using System;

namespace Analytics.Events.FVC
{
	public class GiraffeSubtitlesPackShowFormEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public GiraffeSubtitlesPackShowFormEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
