/*
 * Returns the midnight date of the week's start day on or before a given date.
 */
using System;

namespace ShewhartControlChart.Extensions
{
    public static class DateTimeExtensions
    {
        public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)
        {
            int diff = (int)dt.DayOfWeek - (int)startOfWeek;
            if (diff < 0)
            {
                // Example: Sunday (0) with a Monday (1) start gives -1 + 7 = 6 days back.
                diff += 7;
            }
            return dt.AddDays(-1 * diff).Date;
        }
    }
}
