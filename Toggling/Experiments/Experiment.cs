namespace Toggling.Experiments
{
	/// <summary>
	/// Gives the variant stored under the key, else lets the croupier choose one and stores it,
	/// so a user keeps the same variant.
	/// </summary>
	public class Experiment<TVariants, TVariant> where TVariants : IExperimentVariants<TVariant>
	{
		private readonly TVariants _variants;
		private readonly ICroupier<TVariant> _croupier;
		private readonly IExperimentVariantStorage _storage;
		private readonly IVariantsStringConverter<TVariant> _converter;
		private readonly string _storageKey;

		public Experiment(TVariants variants, ICroupier<TVariant> croupier, IExperimentVariantStorage storage,
			IVariantsStringConverter<TVariant> converter, string storageKey)
		{
			_variants = variants;
			_croupier = croupier;
			_storage = storage;
			_converter = converter;
			_storageKey = storageKey;
		}

		public TVariant GetVariant()
		{
			if (_storage.TryGetVariant(_storageKey, out var storedVariant))
			{
				return _converter.ConvertFromString(storedVariant);
			}

			var variant = _croupier.Choose(_variants);
			_storage.SaveVariant(_storageKey, _converter.ConvertToString(variant));
			return variant;
		}
	}
}
