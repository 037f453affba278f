/*
 * Formats a DateTime as the time elapsed since 1900-01-01 midnight, and hands the text layout to
 * TimeSpanExtensions.ToStringAsInterval.
 */
using System;



namespace ReplicationLib.ClassExtension
{
    public static class DateTimeExtension
    {
        /// <summary>
        /// Представить как интервал времени
        /// </summary>
        public static string ToStringAsInterval(this DateTime aDateTime)
        {
            // Example: 1900-01-02 03:04:05 gives a span of one day and 3:04:05, printed as
            // 1.03:04:05.000.
            TimeSpan dt = aDateTime - new DateTime(1900, 1, 1, 0, 0, 0);
            return dt.ToStringAsInterval();
        }

        /// <summary>
        /// Представить как интервал времени
        /// </summary>
        public static string ToStringAsInterval(this DateTime? aDateTime)
        {
            // A null value gives an empty string instead of an exception.
            if (aDateTime == null)
                return "";

            TimeSpan dt = aDateTime.Value - new DateTime(1900, 1, 1, 0, 0, 0);
            return dt.ToStringAsInterval();
        }

    }
}
