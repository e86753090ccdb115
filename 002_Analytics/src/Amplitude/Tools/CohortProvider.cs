/*
 * Builds cohort labels from the application startup time. The day label is formatted as
 * dd.MM.yyyy, and the week label is a Monday-to-Sunday range in the same format, found through the
 * StartOfWeek extension below.
 */
using System;

namespace Analytics.Amplitude.Tools
{
    public class CohortProvider
    {
        private readonly DateTime _applicationStartupDateTime;
        
        public CohortProvider(DateTime applicationStartupDateTime)
        {
            _applicationStartupDateTime = applicationStartupDateTime;
        }
        
        public string GetCohortWeek()
        {
            var cohortStartDate = _applicationStartupDateTime.StartOfWeek(DayOfWeek.Monday);
            return cohortStartDate.ToString("dd.MM.yyyy") + "-" + cohortStartDate.AddDays(6).ToString("dd.MM.yyyy");
        }
        
        public string GetCohortDay()
        {
            return _applicationStartupDateTime.ToString("dd.MM.yyyy");
        }
    }
    
    public static class DateTimeExtensions
    {
        public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)
        {
            // For a Sunday this is 0 minus 1, giving -1, which wraps to 6 and steps back six days
            // to Monday.
            var diff = dt.DayOfWeek - startOfWeek;
            if (diff < 0)
            {
                diff += 7;
            }

            // Date drops the time of day, so the week start is midnight.
            return dt.AddDays(-1 * diff).Date;
        }
    }
}
