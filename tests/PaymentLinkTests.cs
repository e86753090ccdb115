/*
 * Checks how payment links and prices are built with no network: currency sign and code,
 * FastSpring links from the payment factories, the FastSpring and PayPal fallback URI providers,
 * the default provider, pack prices read from a JSON table, and the JSON form of OfferType. The
 * expected strings fix the exact order and encoding of every query value.
 */
using System;
using System.Text;
using Common.Tools;
using Monetization.Payments;
using Monetization.Payments.DefaultPaymentUriProviders;
using Newtonsoft.Json;
using Xunit;

namespace Tests
{
	public class PaymentLinkTests
	{
		[Theory]
		[InlineData(Currency.Euro, "€", "EUR")]
		[InlineData(Currency.Usd, "$", "USD")]
		[InlineData((Currency)7, "$", "USD")]
		public void CurrencySignAndCodeFallBackToDollars(Currency currency, string sign, string code)
		{
			Assert.Equal(sign, currency.ToCurrencySign());
			Assert.Equal(code, currency.ToCurrencyCode());
		}

		[Fact]
		public void FastSpringLinkCarriesCentsEuroTagsReferrerAndCoupon()
		{
			// 29.99 becomes 2999 cents; euro adds total_eur with the same cents, and the referrer,
			// currency and coupon follow in that order.
			var payment = FastSpringPayment.CreatePayment("pack", null, 29.99, "user", "EUR", "SAVE10");

			var referrer = ObjectToBase64EncodedJsonSerializator.Serialize(new { ID = payment.AnalyticSessionGuid.ToString() });
			Assert.Equal("https://sites.fastspring.com/obsania/product/pack?tags=total=2999,total_eur=2999" +
				$"&referrer={referrer}&currency=EUR&coupon=SAVE10", payment.GenerateLink());
			// The referrer decodes to the JSON {"ID":"<session guid>"}.
			Assert.Equal($"{{\"ID\":\"{payment.AnalyticSessionGuid}\"}}",
				Encoding.UTF8.GetString(Convert.FromBase64String(referrer)));
		}

		[Theory]
		[InlineData(19.999, null, "https://sites.fastspring.com/obsania/checkout/pack?tags=total=2000")]
		[InlineData(5, "", "https://sites.fastspring.com/obsania/checkout/pack?tags=total=500")]
		public void FastSpringLinkWithoutUserHasNoReferrerAndDollarsNoCurrency(double price, string userGuid, string expected)
		{
			Assert.Equal(expected, FastSpringPayment.CreateOneStepPayment("pack", null, price, userGuid).GenerateLink());
		}

		[Fact]
		public void FastSpringLinkLeavesBlankCouponOut()
		{
			// The test-store factory uses the obsaniatest path, and a whitespace-only coupon is
			// left out like a missing one.
			Assert.Equal("https://sites.fastspring.com/obsaniatest/product/pack?tags=total=100",
				FastSpringPayment.CreateTwoStepTestStorePayment("pack", null, 1, null).GenerateLink());
			Assert.Equal("https://sites.fastspring.com/obsania/product/pack?tags=total=100",
				FastSpringPayment.CreatePayment("pack", null, 1, null, coupon: " ").GenerateLink());
		}

		[Theory]
		[InlineData(Currency.Euro, "ref",
			"https://sites.fastspring.com/obsania/product/pack?tags=total%3D2999%2Ctotal_eur%3D2999&referrer=ref&currency=EUR")]
		[InlineData(Currency.Usd, "", "https://sites.fastspring.com/obsania/product/pack?tags=total%3D2999")]
		public void FastspringFallbackLink(Currency currency, string referrer, string expected)
		{
			var provider = new FastspringUriProvider(new Caller { Currency = currency },
				new Uri("https://sites.fastspring.com/obsania/product/"));

			var uri = provider.ProvideUri(new PaymentQueryParametersModel
				{ Price = "2999", ProductName = "pack", Referrer = referrer, Country = "DE" });

			Assert.Equal(expected, uri.AbsoluteUri);
		}

		[Fact]
		public void PaypalFallbackLinkEncodesValuesAndPassesReferrerAsCustom()
		{
			// A space becomes %20 in the path but "+" in item_name, and the referrer goes into
			// custom unencoded as "a+b=".
			var provider = new PaypalUriProvider(new Uri("https://www.paypal.example/buy/"));

			var uri = provider.ProvideUri(new PaymentQueryParametersModel
				{ Price = "9.99", ProductName = "Mega Pack", Referrer = "a+b=", Country = "US" });

			Assert.Equal("https://www.paypal.example/buy/Mega%20Pack?cmd=_xclick&no_shipping=1&currency_code=USD" +
				"&amount=9.99&item_name=Mega+Pack&lc=US&business=infinite%40store.example&custom=a+b=", uri.AbsoluteUri);
		}

		[Fact]
		public void DefaultLinkIgnoresParameters()
		{
			var link = new Uri("https://www.paypal.example/default");

			// The provider returns its own Uri instance whatever the parameters.
			Assert.Same(link, new DefaultUriProvider(link).ProvideUri(new PaymentQueryParametersModel { Price = "1" }));
		}

		[Theory]
		[InlineData("ca", 19.99, 9, 1, 15)]
		[InlineData("FR", 29.99, 49.99, 9.99, 5)]
		[InlineData("NOWHERE", 39.99, 9, 1, 5)]
		public void PackPricesByCountryThenAllOthersThenDefaults(string country, double oneYear, double unlimited,
			double discountPrice, int discount)
		{
			// Keys list countries separated by commas and match regardless of case, so "ca" hits
			// "US,,CA": OneYear 19.99, Discount 15.9 cut to 15, and the missing Unlimited and
			// DiscountPrice take the defaults 9 and 1, not the all_others values. FR falls to
			// all_others: 29.99, 49.99, 9.99 and the default discount 5.7 cut to 5.
			const string table = "{\"US,,CA\": {\"Pack\": {\"OneYear\": 19.99, \"Discount\": 15.9}}," +
				"\"all_others\": {\"Pack\": {\"OneYear\": 29.99, \"Unlimited\": 49.99, \"DiscountPrice\": 9.99}," +
				"\"Other\": {\"OneYear\": 39.99}}}";
			var pack = country == "NOWHERE" ? "Other" : "Pack";
			IPackTwoPricesProviderWithDiscount prices = new PackTwoPricesProvider(table, country, pack, 8, 9, 1, 5.7);

			Assert.Equal(oneYear, prices.GetOneYearPrice());
			Assert.Equal(unlimited, prices.GetUnlimitedPrice());
			Assert.Equal(discountPrice, prices.GetDiscountPrice());
			Assert.Equal(discount, prices.GetDiscount());
		}

		[Theory]
		[InlineData(null)]
		[InlineData(" ")]
		public void PackPricesWithoutTableAreTheDefaults(string table)
		{
			// A null or whitespace table gives every default, with 5.7 cut to 5.
			var prices = new PackTwoPricesProvider(table, "US", "Pack", 8, 9, 1, 5.7);

			Assert.Equal(new[] { 8, 9, 1, 5.0 },
				new[] { prices.GetOneYearPrice(), prices.GetUnlimitedPrice(), prices.GetDiscountPrice(), prices.GetDiscount() });
		}

		[Fact]
		public void OfferTypeIsWrittenByNameAndReadByNameOrNumber()
		{
			// OfferType is written by name and read by name or by number, with 1 mapping to
			// Unlimited.
			Assert.Equal("\"Unlimited\"", JsonConvert.SerializeObject(OfferType.Unlimited));
			Assert.Equal(OfferType.OneYear, JsonConvert.DeserializeObject<OfferType>("\"OneYear\""));
			Assert.Equal(OfferType.Unlimited, JsonConvert.DeserializeObject<OfferType>("1"));
		}
	}
}
