/*
 * Analytics event carrying one string, the logo variant, set once at construction.
 */
namespace Analytics.Events.FVC
{
	public class ExperimentWatermarkOnAppStartEvent : IEvent
	{
		public string VariantLogo { get; }

		public ExperimentWatermarkOnAppStartEvent(string variantLogo)
		{
			VariantLogo = variantLogo;
		}
	}
}
