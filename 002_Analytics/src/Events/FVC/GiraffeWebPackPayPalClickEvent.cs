/*
 * PayPal click event that keeps the wizard session Guid it was built with.
 */
using System;

namespace Analytics.Events.FVC
{
	public class GiraffeWebPackPayPalClickEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public GiraffeWebPackPayPalClickEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
