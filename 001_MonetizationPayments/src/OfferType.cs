namespace Monetization.Payments
{
    using Newtonsoft.Json;

    /// <summary>
    /// Offer type (ex. "1 year", "unlimited").
    /// Do not rename enum members or change their ordinals if this
    /// lead to errors in some downloaded e.g. user settings containing OfferType members.
    /// </summary>
    [JsonConverter(typeof(NamedValueJsonConverter))]
    public enum OfferType
    {
        /// <summary>
        /// Ordinals are explicit so stored settings keep mapping to the same member.
        /// </summary>
        OneYear = 0,
        Unlimited = 1,
    }
}
