/*
 * FastSpring click event keeping the wizard session Guid it was built with.
 */
using System;

namespace Analytics.Events.FVC
{
	public class WebPackFastspringClickEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public WebPackFastspringClickEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
