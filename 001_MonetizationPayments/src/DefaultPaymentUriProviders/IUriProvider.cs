using System;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
	/// <summary>
	/// Builds a fallback payment link from query parameters; implementations may ignore them.
	/// </summary>
	public interface IUriProvider
	{
		Uri ProvideUri(PaymentQueryParametersModel queryParameters);
	}
}
