namespace Toggling.Experiments
{
	/// <summary>
	/// Deals a user one of the variants.
	/// </summary>
	public interface ICroupier<TVariant>
	{
		TVariant Choose(IExperimentVariants<TVariant> variants);
	}
}
