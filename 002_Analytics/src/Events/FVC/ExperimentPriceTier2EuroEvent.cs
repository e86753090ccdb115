/*
 * Analytics event carrying one string, the currency variant, set once at construction.
 */
namespace Analytics.Events.FVC
{
	public class ExperimentPriceTier2EuroEvent : IEvent
	{
		public string CurrencyVariant { get; }

		public ExperimentPriceTier2EuroEvent(string currencyVariant)
		{
			CurrencyVariant = currencyVariant;
		}
	}
}
