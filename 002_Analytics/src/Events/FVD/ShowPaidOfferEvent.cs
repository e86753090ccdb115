/*
 * Analytics event carrying the pack name string given at construction.
 */
namespace Analytics.Events.FVD
{
	public class ShowPaidOfferEvent : IEvent
	{
		public string PackName { get; }

		public ShowPaidOfferEvent(string packName)
		{
			PackName = packName;
		}
	}
}
