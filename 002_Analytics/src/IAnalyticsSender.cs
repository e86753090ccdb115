namespace Analytics
{
    /// <summary>
    /// Returns whether this sender recognized the event and handled it.
    /// </summary>
    public interface IAnalyticsSender
    {
        /// <summary>
        /// Sends event to analytics system
        /// </summary>
        /// <param name="event">Event</param>
        bool Send(IEvent @event);
    }
}
