/*
 * Declares one parameterless void method that implementers use to wait for their work to complete.
 */
using Common.Tools;
using GAnalytics.Logging;
using GAnalytics.Parameters;
using GAnalytics.Parameters.Validation;

namespace GAnalytics.GAnalytics
{
    public interface IWaitableCollector
    {
        void WaitWorkCompleted();
    }
}
