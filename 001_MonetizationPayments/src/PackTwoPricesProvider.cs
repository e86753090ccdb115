/*
 * Looks up per-country pack prices and discounts in a JSON table and falls back to the constructor
 * defaults. Each getter calls GetValue with its key. GetValue parses the JSON again on every call
 * and takes the first top-level entry whose comma-separated name lists the country. If no entry
 * lists it, GetValue uses the all_others entry.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Monetization.Payments 
{
	public class PackTwoPricesProvider : IPackTwoPricesProviderWithDiscount
	{
		private readonly string _pricesJson;
		private readonly string _country;
		private readonly string _packName;
		private readonly double _defaultOneYearPrice;
		private readonly double _defaultUnlimitedPrice;
		private readonly double _defaultDiscountPrice;
		private readonly double _defaultDiscount;

		private const string UnlimitedPriceKey = "Unlimited";
		private const string OneYearPriceKey = "OneYear";
		private const string Discount = "Discount";
		private const string DiscountPrice = "DiscountPrice";

		public PackTwoPricesProvider(string pricesJson, string country, string packName, double defaultOneYearPrice, double defaultUnlimitedPrice, double defaultDiscountPrice, double defaultDiscount)
		{
			_pricesJson = pricesJson;
			_country = country;
			_packName = packName;
			_defaultOneYearPrice = defaultOneYearPrice;
			_defaultUnlimitedPrice = defaultUnlimitedPrice;
			_defaultDiscountPrice = defaultDiscountPrice;
			_defaultDiscount = defaultDiscount;
		}

		public double GetUnlimitedPrice() => GetValue(UnlimitedPriceKey, _defaultUnlimitedPrice);

		public double GetOneYearPrice() => GetValue(OneYearPriceKey, _defaultOneYearPrice);

		public double GetDiscountPrice() => GetValue(DiscountPrice, _defaultDiscountPrice);

		/// <summary>
		/// The double is cast to int, so 15.9 becomes 15.
		/// </summary>
		public int GetDiscount() => (int)GetValue(Discount, _defaultDiscount);

		private double GetValue(string priceKey, double defaultValue)
		{
			// Null, empty or whitespace JSON yields the default; malformed JSON makes
			// JObject.Parse throw.
			if (string.IsNullOrWhiteSpace(_pricesJson))
			{
				return defaultValue;
			}

			var pricesTable = JObject.Parse(_pricesJson);

			foreach (var countryPrices in pricesTable.Properties())
			{
				var countries = countryPrices.Name.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
				// Matching ignores case: country "us" matches an entry named "US,CA".
				if (countries.Contains(_country, StringComparer.InvariantCultureIgnoreCase))
				{
					// Once a country entry matches, a missing pack or key returns the default
					// without consulting all_others.
					return countryPrices.Value[_packName]?[priceKey]?.Value<double>() ?? defaultValue;
				}
			}
			return pricesTable["all_others"]?[_packName]?[priceKey]?.Value<double>() ?? defaultValue;
		}
	}
}
