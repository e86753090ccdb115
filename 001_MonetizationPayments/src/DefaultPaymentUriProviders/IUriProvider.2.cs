namespace Monetization.Payments.DefaultPaymentUriProviders
{
    using System;

    /// <summary>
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
