/*
 * Converts raw cell values from import sources to DateTime, string and int. Null and DBNull become
 * DateTime.MinValue, null and 0. Types not handled here are passed to Utils.
 */
using System;
using System.Text;
using ralraRex.MetaData.Core;
using System.Globalization;

namespace ralraRex.GoodsDefect.BaseClasses
{
    public class ImportUtils
    {
        public static DateTime GetDate(object value)
        {
            if (value == null)
                return DateTime.MinValue;
            if (value == DBNull.Value)
                return DateTime.MinValue;

            if(value is DateTime)
                return (DateTime) value;

            if(value is string)
            {
                DateTime result;
                // Strings are tried first as day.month.year with a four- or two-digit year,
                // allowing surrounding spaces.
                if(DateTime.TryParseExact((string) value, new[] {"dd.MM.yyyy", "dd.MM.yy"},
                                          CultureInfo.CurrentCulture.DateTimeFormat,
                                          DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite,
                                          out result))
                    return result;
                else
                {
                    double doubleValue;
                    // Next, a number is read as an OLE Automation date. FromOADate throws
                    // ArgumentException for values outside its range.
                    if(double.TryParse((string) value,
                                       NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite,
                                       CultureInfo.CurrentCulture.NumberFormat, out doubleValue))
                    {
                        return DateTime.FromOADate(doubleValue);
                    }
                }
            }

            // Strings that match neither form, and all other types, go to Utils.GetDate.
            return Utils.GetDate(value);
        }

        public static string GetString(object value)
        {
            if (value == null)
                return null;
            if (value == DBNull.Value)
                return null;

            // Strings are returned trimmed, so padded DBF text compares equal to its plain form.
            if (value is string)
                return ((string)value).Trim();

            return Utils.GetString(value).Trim();
        }

        public static int GetInt(object value)
        {
            if (value == null)
                return 0;
            if (value == DBNull.Value)
                return 0;

            if (value is int)
                return (int)value;

            // Convert.ToInt32 rounds half to even, so 2.5 gives 2 and 3.5 gives 4. Values beyond
            // the int range throw OverflowException, here and for decimal and long.
            if (value is double)
                return Convert.ToInt32((double)value);

            if (value is decimal)
                return Convert.ToInt32((decimal)value);

            if (value is long)
                return Convert.ToInt32((long)value);

            return Utils.GetInt(value);
        }
    }
}
