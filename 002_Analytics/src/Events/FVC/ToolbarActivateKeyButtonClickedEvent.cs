/*
 * Click event whose application short name is optional and defaults to null.
 */
namespace Analytics.Events.FVC
{
    public class ToolbarActivateKeyButtonClickedEvent : IEvent
    {
        public ToolbarActivateKeyButtonClickedEvent(string applicationShortName = null)
        {
            ApplicationShortName = applicationShortName;
        }

        public string ApplicationShortName { get; }
    }
}
