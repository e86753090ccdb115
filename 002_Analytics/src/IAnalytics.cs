using Analytics.AnalyticsProperties;
using Analytics.UserBehaviour;

namespace Analytics
{
	/// <summary>
	/// Implementations must catch their own failures; callers do not guard HandleEvent.
	/// </summary>
	public interface IAnalytics
	{
        /// <summary>
        /// Handles business event
        /// The main rule of this method is that it shoudn't throw any exception
        /// </summary>
        void HandleEvent(IEvent e);
	}
}
