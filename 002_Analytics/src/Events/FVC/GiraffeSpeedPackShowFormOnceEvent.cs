/*
 * Same shape as the plain show-form event, plus a wizard session Guid read through
 * IWizardSessionId.
 */
using System;

namespace Analytics.Events.FVC
{
	public class GiraffeSpeedPackShowFormOnceEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public GiraffeSpeedPackShowFormOnceEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
