/*
 * Analytics event carrying one key string, stored as given at construction.
 */
namespace Analytics.Events.FVC
{
	public class GetFreeKeyButtonPressedEvent : IEvent
	{
		public string Key { get; }

		public GetFreeKeyButtonPressedEvent(string key)
		{
			Key = key;
		}
	}
}
