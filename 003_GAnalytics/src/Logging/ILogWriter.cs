/*
 * Declares a text sink that accepts one string per line.
 */
namespace GAnalytics.Logging
{
    public interface ILogWriter
    {
        void WriteLine(string str);
    }
}
