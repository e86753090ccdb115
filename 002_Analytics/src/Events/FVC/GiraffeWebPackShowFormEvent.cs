/*
 * Analytics event keeping the wizard session Guid it was built with, via IWizardSessionId.
 */
using System;

namespace Analytics.Events.FVC
{
	public class GiraffeWebPackShowFormEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public GiraffeWebPackShowFormEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
