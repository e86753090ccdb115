/*
 * Event that carries the experiment variant the user was assigned to.
 */
namespace Analytics.Events.FAC
{
	public class ExperimentPayPalVsFastspringEvent : IEvent
	{	
		public string ExperimentVariant { get; }

		public ExperimentPayPalVsFastspringEvent(string experimentVariant)
		{
			ExperimentVariant = experimentVariant;
		}
	}
}
