/*
 * Declares one method that logs a parameter together with the object that sent it.
 */
using GAnalytics.Parameters;
using GoCartMonad;

namespace GAnalytics.Logging
{
    public interface IAnalyticsEventLogger
    {
        void Log(object sender, IParameter parameter);
    }
}
