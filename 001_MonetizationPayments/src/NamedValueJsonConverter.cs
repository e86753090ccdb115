using Newtonsoft.Json.Converters;

namespace Monetization.Payments
{
	/// <summary>
	/// Writes an enum member by its name and reads either its name or its number.
	/// </summary>
	public class NamedValueJsonConverter : StringEnumConverter
	{
	}
}
