/*
 * Analytics event carrying the pack name string given at construction.
 */
namespace Analytics.Events.FVD
{
	public class ShowSubscriptionOfferEvent : IEvent
	{
		public string PackName { get; }

		public ShowSubscriptionOfferEvent(string packName)
		{
			PackName = packName;
		}
	}
}
