/*
 * Defines the PayPal versus FastSpring experiment by binding the generic Experiment base to its
 * variants type and a fixed key, passed to the base together with the variant storage; all
 * behaviour comes from the base class.
 */
using Toggling.Experiments;

namespace Monetization.Payments.Experiment.PaypalVsFastspring
{
	public class PaypalVsFastspringExperiment :
		Experiment<IExperimentVariants<PaypalVsFastspringExperimentVariants>, PaypalVsFastspringExperimentVariants>
	{
		private const string StorageKey = "paypalvsfastspring";

		public PaypalVsFastspringExperiment(IExperimentVariants<PaypalVsFastspringExperimentVariants> variants, ICroupier<PaypalVsFastspringExperimentVariants> croupier, IExperimentVariantStorage storage, IVariantsStringConverter<PaypalVsFastspringExperimentVariants> converter)
			: base(variants, croupier, storage, converter, StorageKey)
		{
		}
	}
}
