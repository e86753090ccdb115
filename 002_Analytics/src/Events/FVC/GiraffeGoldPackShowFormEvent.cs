/*
 * Analytics event carrying the wizard session Guid given at construction, read through
 * IWizardSessionId.
 */
using System;

namespace Analytics.Events.FVC
{
	public class GiraffeGoldPackShowFormEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public GiraffeGoldPackShowFormEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
