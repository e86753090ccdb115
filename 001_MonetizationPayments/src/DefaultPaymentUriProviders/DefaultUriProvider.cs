/*
 * IUriProvider that returns the link given at construction for every call and ignores all query
 * parameters.
 */
using System;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
	public class DefaultUriProvider : IUriProvider
	{
		private readonly Uri _defaultLink;

		public DefaultUriProvider(Uri defaultLink)
		{
			_defaultLink = defaultLink;
		}

		public Uri ProvideUri(PaymentQueryParametersModel queryParameters)
		{
			return _defaultLink;
		}
	}
}
