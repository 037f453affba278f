/*
 * Static converters that turn raw reader values into typed properties. Null and DBNull become null
 * for numbers and dates and an empty string for text. The numeric helpers fall back to 0 for types
 * they do not recognize.
 */
using System;

namespace ralraRex.ExpandedRangeImport.BusinessObjects
{
    public class ConvertUtils
    {
        public static int? GetInt(object value)
        {
            if (value == null)
                return null;

            if (value == DBNull.Value)
                return null;

            // An int is returned directly, then a string is tried with int.TryParse: "42" gives
            // 42, while "abc" falls through to the final 0.
            if (value is int)
                return (int)value;
            else
            {
                int result;
                if ((value is string) && int.TryParse((string)value, out result))
                    return result;
            }

            if (value is short ||
                value is decimal ||
                value is long ||
                value is double)
            {
                // Convert.ToInt32 rounds halves to even, so 2.5 gives 2 and 3.7 gives 4, and it
                // throws OverflowException beyond the int range.
                return Convert.ToInt32(value);
            }

            // Any other type, such as bool, yields 0 rather than null.
            return 0;
        }

        public static long? GetLong(object value)
        {
            if (value == null)
                return null;

            if (value == DBNull.Value)
                return null;

            if (value is long)
                return (long)value;
            else
            {
                long result;
                if ((value is string) && long.TryParse((string)value, out result))
                    return result;
            }

            if (value is short ||
                value is int ||
                value is decimal ||
                value is long ||
                value is double)
            {
                return Convert.ToInt64(value);
            }

            return 0;
        }

        public static DateTime? GetDate(object value)
        {
            DateTime? result = null;

            if (value == null || value == DBNull.Value)
                return result;

            if (value is DateTime)
                result = (DateTime)value;

            if (value is string)
            {
                DateTime dt;
                // Parsed with the current culture; a string that fails to parse leaves result
                // null.
                if (DateTime.TryParse((string)value, out dt))
                    result = dt;
            }

            return result;
        }

        public static string GetString(object value)
        {
            // Missing values become empty strings, so string properties filled from a reader are
            // never null.
            if (value == null || value == DBNull.Value)
                return string.Empty;

            if (value is string)
                return (string)value;

            return value.ToString();
        }

        public static bool GetBool(object value)
        {
            if (value == null)
                return false;

            if (value is bool)
                return (bool)value;

            // Nonzero numbers give true, and "True"/"False" strings parse; other strings throw
            // FormatException.
            return Convert.ToBoolean(value);
        }
    }
}
