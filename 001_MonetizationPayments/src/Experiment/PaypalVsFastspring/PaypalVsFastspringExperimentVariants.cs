namespace Monetization.Payments.Experiment.PaypalVsFastspring
{
    /// <summary>
    /// Provides experiment variants for Firebase `paypalVsFs` experiment
    /// </summary>
    public enum PaypalVsFastspringExperimentVariants
    {
        /// <summary>
        /// For/using default fastspring
        /// </summary>
        Classic_FS = 0,

        /// <summary>
        /// For/using default paypal
        /// </summary>
        PayPal
    }
}
