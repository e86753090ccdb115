namespace Toggling.Experiments
{
	/// <summary>
	/// Keeps each experiment's variant as text under the experiment's key.
	/// </summary>
	public interface IExperimentVariantStorage
	{
		bool TryGetVariant(string key, out string value);

		void SaveVariant(string key, string value);
	}
}
