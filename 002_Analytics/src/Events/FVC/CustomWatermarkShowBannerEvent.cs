/*
 * Marker event with no data; only its type carries meaning.
 */
namespace Analytics.Events.FVC
{
    public class CustomWatermarkShowBannerEvent : IEvent
    {
    }
}
