/*
 * Formats a DateTime as year, month and day digits followed by a 24-hour time with milliseconds,
 * using the invariant culture.
 */
using System;
using System.Globalization;

namespace ralraRex.Common.Helpers
{
	public static class FormatHelper
	{
    /// <returns>"yyyyMMdd HH:mm:ss.fff"</returns>
    public static string ToUniversalSqlDatetimeString(this DateTime value)
    {
      return value.ToString("yyyyMMdd HH:mm:ss.fff", CultureInfo.InvariantCulture); 
    }
	}
}
