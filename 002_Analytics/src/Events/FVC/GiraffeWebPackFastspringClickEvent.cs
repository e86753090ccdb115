/*
 * Unlike the gold and subtitles pack clicks, this FastSpring click keeps a wizard session Guid.
 */
using System;

namespace Analytics.Events.FVC
{
	public class GiraffeWebPackFastspringClickEvent : IEvent, IWizardSessionId
	{
		public Guid WizardSessionId { get; }

		public GiraffeWebPackFastspringClickEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
