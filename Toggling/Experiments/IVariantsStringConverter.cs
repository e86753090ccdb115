namespace Toggling.Experiments
{
	/// <summary>
	/// Turns a variant into the text that is stored, and back.
	/// </summary>
	public interface IVariantsStringConverter<TVariant>
	{
		string ConvertToString(TVariant variant);

		TVariant ConvertFromString(string value);
	}
}
