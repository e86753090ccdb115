/*
 * Builds FastSpring checkout links as plain strings for a WebPayment. Three static factories
 * choose the base address: one-step checkout, two-step product page, or the two-step test store.
 * Only CreatePayment carries a coupon; the other factories reach the full constructor through the
 * chained one with a null coupon. GenerateLink appends the product path, the price in cents as a
 * tag, and optional referrer, currency and coupon parameters.
 */
using System.Text;
using Common.Tools;

namespace Monetization.Payments
{
	public class FastSpringPayment : WebPayment
	{
		private readonly string _urlEnd;
		private readonly double _price;
		private readonly string _userGuid;
		private readonly string _currencyCode;
		private readonly string _url;
		private readonly string _coupon;
		
		private const string OneStepUrlBase = "https://sites.fastspring.com/obsania/checkout/";
		private const string TwoStepUrlBase = "https://sites.fastspring.com/obsania/product/";
		
		private const string TwoStepUrlTestStoreBase = "https://sites.fastspring.com/obsaniatest/product/";

		public static FastSpringPayment CreateOneStepPayment(string urlEnd, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, double price, string userGuid, string currencyCode = "USD")
		{
			return new FastSpringPayment(OneStepUrlBase, urlEnd, webPaymentAnalyticsSender, price, userGuid, currencyCode);
		}

		public static FastSpringPayment CreatePayment(string urlEnd, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, double price, string userGuid, string currencyCode = "USD", string coupon = null)
		{
			return new FastSpringPayment(TwoStepUrlBase, urlEnd, webPaymentAnalyticsSender, price, userGuid, currencyCode, coupon);
		}

		public static FastSpringPayment CreateTwoStepTestStorePayment(string urlEnd, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, double price, string userGuid, string currencyCode = "USD")
		{
			return new FastSpringPayment(TwoStepUrlTestStoreBase, urlEnd, webPaymentAnalyticsSender, price, userGuid, currencyCode);
		}

		private FastSpringPayment(string urlBase, string urlEnd, IWebPaymentAnalyticsSender webPaymentAnalyticsSender,
			double price, string userGuid, string currencyCode)
			: this(urlBase, urlEnd, webPaymentAnalyticsSender, price, userGuid, currencyCode, null)
		{

		}

		private FastSpringPayment(string urlBase, string urlEnd, IWebPaymentAnalyticsSender webPaymentAnalyticsSender,
			double price, string userGuid, string currencyCode, string coupon)
			: base(webPaymentAnalyticsSender)
		{
			_url = urlBase;
			_urlEnd = urlEnd;
			_price = price;
			_userGuid = userGuid;
			_currencyCode = currencyCode;
			_coupon = coupon;
		}

		public override string GenerateLink()
		{
			// Price goes to cents through decimal rounding to two places, so 19.99 becomes 1999;
			// amounts whose cents exceed Int32 make Convert.ToInt32 throw OverflowException.
			var price = System.Convert.ToInt32(System.Math.Round(System.Convert.ToDecimal(_price), 2)*100);

			var linkBuilder = new StringBuilder(_url + _urlEnd);
			linkBuilder.Append("?");
			linkBuilder.Append(string.Format("tags=total={0}", price));
			// Only the exact string "EUR" triggers the euro extras; any other code, including
			// "eur", gets only the plain total.
			if (_currencyCode == "EUR")
			{
				linkBuilder.Append(string.Format(",total_eur={0}", price));
			}
			// _userGuid only decides whether a referrer is added; the value written is
			// AnalyticSessionGuid serialized with ObjectToBase64EncodedJsonSerializator.
			if (!string.IsNullOrEmpty(_userGuid))
			{
				var referrerString = ObjectToBase64EncodedJsonSerializator.Serialize(new {ID = AnalyticSessionGuid.ToString()});
				linkBuilder.Append(string.Format("&referrer={0}", referrerString));
			}
			if (_currencyCode == "EUR")
			{
				linkBuilder.Append(string.Format("&currency={0}", _currencyCode));
			}
			// Whitespace-only coupons are skipped, and a coupon is appended unencoded.
			if (!string.IsNullOrWhiteSpace(_coupon))
			{
				linkBuilder.Append(string.Format("&coupon={0}", _coupon));
			}
			return linkBuilder.ToString();
		}
	}
}
