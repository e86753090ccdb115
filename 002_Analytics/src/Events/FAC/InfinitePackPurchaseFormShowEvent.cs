/*
 * Form-show event carrying the variant and a wizard session id, so consumers of IWizardSessionId
 * can tie it to one session.
 */
using System;

namespace Analytics.Events.FAC
{
	public class InfinitePackPurchaseFormShowEvent : IEvent, IWizardSessionId
	{
		public string ExperimentVariant { get; }

		public Guid WizardSessionId { get; }

		public InfinitePackPurchaseFormShowEvent(string experimentVariant, Guid wizardSessionId)
		{
        	ExperimentVariant = experimentVariant;
        	WizardSessionId = wizardSessionId;
		}
	}
}
