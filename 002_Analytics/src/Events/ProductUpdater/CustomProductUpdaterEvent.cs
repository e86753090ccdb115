/*
 * Analytics event carrying caller-given category and action strings, both set once at
 * construction.
 */
namespace Analytics.Events.ProductUpdater
{
	public class CustomProductUpdaterEvent : IEvent
	{
		public string Category { get; }
		public string Action { get; }

		public CustomProductUpdaterEvent(string category, string action)
		{
			Category = category;
			Action = action;
		}
	}
}
