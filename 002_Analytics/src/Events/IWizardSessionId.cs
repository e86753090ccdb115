/*
 * Lets an event expose the id of the wizard session it belongs to.
 */
using System;

namespace Analytics.Events
{
	public interface IWizardSessionId
	{
		Guid WizardSessionId { get; }
	}
}
