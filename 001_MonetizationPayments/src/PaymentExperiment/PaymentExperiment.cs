/*
 * Immutable result of an experiment lookup: the variant name and the payment link, either of which
 * may be empty.
 */
namespace Monetization.Payments.PaymentExperiment
{
    public class PaymentExperiment
    {
        public PaymentExperiment(string variant, string link)
        {
            Variant = variant;
            Link = link;
        }

        public string Variant { get; }

        public string Link { get; }
    }
}
