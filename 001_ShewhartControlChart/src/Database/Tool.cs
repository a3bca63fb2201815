using System;

namespace ShewhartControlChart.Database
{
    /// <summary>
    /// Dates are stored as seconds since 1970-01-01 00:00, with no time-zone shift, so a date read
    /// back equals the one written.
    /// </summary>
    public static class Tool
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        public static double ToEpoch(DateTime time)
        {
            return (time - Epoch).TotalSeconds;
        }

        public static DateTime FromEpoch(double seconds)
        {
            return Epoch.AddSeconds(seconds);
        }
    }
}
