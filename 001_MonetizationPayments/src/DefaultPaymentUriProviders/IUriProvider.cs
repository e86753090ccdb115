using System;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
	/// <summary>
	/// Builds a fallback payment link from query parameters; implementations may ignore them.
	/// Turns payment query parameters into the payment link; implementations decide its base and
	/// how the parameters are written.
	/// </summary>
	public interface IUriProvider
	{
		/// <summary>
		/// Provides payment uri base on passed custom settings
		/// </summary>
		/// <param name="queryParameters">payment related query parameters model</param>
		Uri ProvideUri(PaymentQueryParametersModel queryParameters);
	}
}
