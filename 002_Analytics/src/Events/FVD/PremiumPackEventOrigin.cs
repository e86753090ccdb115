/*
 * Origins for premium pack events; with no explicit values they are numbered 0 to 5 in order.
 */
namespace Analytics.Events.FVD
{
	public enum PremiumPackEventOrigin
	{
		Help,
		Download,
		MainPageBanner,
		DownloadFasterBanner,
		SelectSpeed,
		SelectPremiumConversionFormat
	}
}
