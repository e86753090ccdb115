/*
 * Source of elapsed time in milliseconds, hidden behind an interface.
 */
namespace Analytics.UserBehaviour
{
    public interface IElapsedTimer
    {
        long GetElapsedMillis();
    }
}
