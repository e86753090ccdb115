/*
 * Tests PaypalVsFastspringExperiment with the test class itself as variant list, croupier, storage
 * and converter. Choose counts each deal in _deals, storage is a dictionary keyed by experiment
 * key, and the converter maps enum names both ways. The tests check that a variant is dealt once,
 * stored under "paypalvsfastspring" by name and reused, and that an already stored name is read
 * back without any deal.
 */
using System;
using System.Collections.Generic;
using Monetization.Payments.Experiment.PaypalVsFastspring;
using Toggling.Experiments;
using Xunit;

namespace Tests
{
	public class ExperimentTests : IExperimentVariants<PaypalVsFastspringExperimentVariants>,
		ICroupier<PaypalVsFastspringExperimentVariants>, IExperimentVariantStorage,
		IVariantsStringConverter<PaypalVsFastspringExperimentVariants>
	{
		private readonly Dictionary<string, string> _stored = new Dictionary<string, string>();
		/// <summary>
		/// Counts Choose calls, so a test can tell a fresh deal from a stored read.
		/// </summary>
		private int _deals;

		IReadOnlyList<PaypalVsFastspringExperimentVariants> IExperimentVariants<PaypalVsFastspringExperimentVariants>.Variants { get; } =
			new[] { PaypalVsFastspringExperimentVariants.Classic_FS, PaypalVsFastspringExperimentVariants.PayPal };

		/// <summary>
		/// The pre-increment makes the first deal take index 1 % 2 = 1, PayPal; a second deal would
		/// take index 0, Classic_FS.
		/// </summary>
		PaypalVsFastspringExperimentVariants ICroupier<PaypalVsFastspringExperimentVariants>.Choose(IExperimentVariants<PaypalVsFastspringExperimentVariants> variants) =>
			variants.Variants[++_deals % variants.Variants.Count];

		bool IExperimentVariantStorage.TryGetVariant(string key, out string value) => _stored.TryGetValue(key, out value);
		void IExperimentVariantStorage.SaveVariant(string key, string value) => _stored[key] = value;
		string IVariantsStringConverter<PaypalVsFastspringExperimentVariants>.ConvertToString(PaypalVsFastspringExperimentVariants variant) => variant.ToString();
		/// <summary>
		/// Enum.Parse throws on a stored name that is not a member of the enum.
		/// </summary>
		PaypalVsFastspringExperimentVariants IVariantsStringConverter<PaypalVsFastspringExperimentVariants>.ConvertFromString(string value) =>
			(PaypalVsFastspringExperimentVariants)Enum.Parse(typeof(PaypalVsFastspringExperimentVariants), value);

		[Fact]
		public void VariantIsChosenOnceStoredUnderItsKeyAndKept()
		{
			var experiment = new PaypalVsFastspringExperiment(this, this, this, this);

			// The first call deals PayPal and stores it; the second reads storage, so _deals stays
			// at 1.
			Assert.Equal(PaypalVsFastspringExperimentVariants.PayPal, experiment.GetVariant());
			Assert.Equal(PaypalVsFastspringExperimentVariants.PayPal, experiment.GetVariant());
			Assert.Equal(1, _deals);
			Assert.Equal("PayPal", _stored["paypalvsfastspring"]);
		}

		[Fact]
		public void StoredVariantIsReturnedWithoutDealing()
		{
			_stored["paypalvsfastspring"] = "Classic_FS";

			Assert.Equal(PaypalVsFastspringExperimentVariants.Classic_FS,
				new PaypalVsFastspringExperiment(this, this, this, this).GetVariant());
			Assert.Equal(0, _deals);
		}
	}
}
