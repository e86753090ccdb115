/*
 * Declares the contract for sending event hits, given a name alone or a name plus a label.
 */
using GAnalytics.Logging;
using GAnalytics.Parameters;
using GAnalytics.Parameters.Validation;

namespace GAnalytics.GAnalytics
{
    public interface IGAnalyticsCategorizedCollector
    {
        void SendEventHit(string eventName);
        void SendEventHitWithLabel(string eventName, string label);
    }
}
