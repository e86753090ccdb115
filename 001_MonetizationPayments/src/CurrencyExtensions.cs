/*
 * Maps a Currency to its sign and ISO code: Euro gives € and EUR, and every other value gives $
 * and USD.
 */
namespace Monetization.Payments
{
	public static class CurrencyExtensions
	{
		public static string ToCurrencySign(this Currency currency)
		{
			if (currency == Currency.Euro)
			{
				return "€";
			}
			return "$";
		}
		public static string ToCurrencyCode(this Currency currency)
		{
			if (currency == Currency.Euro)
			{
				return "EUR";
			}
			return "USD";
		}
	}
}
