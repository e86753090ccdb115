/*
 * PayPal click event keeping the wizard session Guid it was built with.
 */
using System;

namespace Analytics.Events.FVC
{
	public class WebPackPayPalClickEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public WebPackPayPalClickEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
