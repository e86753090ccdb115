/*
 * Checks that both payment systems drive a payment in the same order against a recording Caller:
 * make the link, send analytics with the session id, then open the link inside the executor. An
 * exception while making the link stops every later step, and a null analytics sender only skips
 * the send.
 */
using System;
using Monetization.Payments;
using Xunit;

namespace Tests
{
	public class PaymentSystemTests
	{
		/// <summary>
		/// Both systems get the same four Caller arguments; the fourth is the analytics sender,
		/// which the last test passes as null.
		/// </summary>
		private static IPaymentSystem System(bool payPal, Caller caller) => payPal
			? (IPaymentSystem)new PayPalSystem(caller, caller, caller, caller)
			: new FastSpringSystem(caller, caller, caller, caller);

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void PayMakesTheLinkSendsAnalyticsThenOpensTheLinkThroughTheExecutor(bool payPal)
		{
			var caller = new Caller();
			var sessionId = Guid.NewGuid();

			System(payPal, caller).Pay(new PaymentInfo(sessionId, new Offer(9.99, Products.GoldPackOneYear, OfferType.OneYear)));

			// The open runs inside the executor, so "execute" comes right before "open".
			Assert.Equal(new[] { "link", "analytics " + sessionId, "execute", "open https://pay.example/GoldPackOneYear" },
				caller.Calls);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void PayWithoutLinkSendsNoAnalyticsAndOpensNothing(bool payPal)
		{
			var caller = new Caller { Link = info => throw new InvalidOperationException() };

			// The exception from link generation leaves Pay unchanged, and "link" is the only call
			// recorded.
			Assert.Throws<InvalidOperationException>(() => System(payPal, caller)
				.Pay(new PaymentInfo(Guid.NewGuid(), new Offer(1, Products.Unknown, OfferType.Unlimited))));
			Assert.Equal(new[] { "link" }, caller.Calls);
		}

		[Fact]
		public void PayWithoutAnalyticsSenderStillOpensTheLink()
		{
			var caller = new Caller();

			new FastSpringSystem(caller, caller, caller, null)
				.Pay(new PaymentInfo(Guid.NewGuid(), new Offer(1, Products.WebPackSale, OfferType.Unlimited)));

			Assert.Equal(new[] { "link", "execute", "open https://pay.example/WebPackSale" }, caller.Calls);
		}
	}
}
