/*
 * Same data as GoldPackShowWizardEvent, a wizard session Guid; only the class differs.
 */
using System;

namespace Analytics.Events.FVC
{
	public class GoldPackShowWizardFromAdsEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public GoldPackShowWizardFromAdsEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
