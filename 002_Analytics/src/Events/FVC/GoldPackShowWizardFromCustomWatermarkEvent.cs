/*
 * Carries only the wizard session Guid; unlike the gold pack click events, it has no custom
 * watermark flag.
 */
using System;

namespace Analytics.Events.FVC
{
	public class GoldPackShowWizardFromCustomWatermarkEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public GoldPackShowWizardFromCustomWatermarkEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
