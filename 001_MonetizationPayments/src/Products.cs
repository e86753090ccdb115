/*
 * Lists purchasable packs in unlimited, one-year or sale forms, with Unknown as the zero value.
 */
namespace Monetization.Payments
{
    public enum Products
    {
        Unknown = 0,

        /// <summary>
        /// Members are numbered implicitly from 1 in order, so inserting or reordering one shifts
        /// every later value.
        /// </summary>
        InfinitePackUnlimited,

        InfinitePackOneYear,

        MegaPackUnlimited,

        MegaPackOneYear,

        WebPackUnlimited,

        WebPackOneYear,

        WebPackSale,

        GoldPackUnlimited,

        GoldPackOneYear,

        GoldPackSale,

        SubtitlesPackUnlimited,

        SubtitlesPackOneYear,

        SubtitlesPackSale,

        SuperSpeedPackUnlimited,

        SuperSpeedPackOneYear,

        SuperSpeedPackSale
    }
}
