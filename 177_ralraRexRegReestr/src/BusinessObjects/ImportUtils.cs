/*
 * Static converters that turn raw import cell values into typed values. Each one maps null and
 * DBNull to a default (MinValue, null, 0, Guid.Empty or false) and returns values already of the
 * target type as they are. It converts the common numeric types with Convert and hands anything
 * else to Utils. RegReestrColumnsMapping and REG_REESTR_COMPMapping call these after reading a
 * cell from an IDataReader.
 */
using System;
using System.Text;
using System.Globalization;

using ralraRex.MetaData.Core;

namespace ralraRex.RegReestr.BusinessObjects
{
	public class ImportUtils
	{
		public static DateTime GetDate(object value)
		{
			if (value == null)
				return DateTime.MinValue;

			if (value == DBNull.Value)
				return DateTime.MinValue;

			if (value is DateTime)
				return (DateTime)value;

			if (value is string)
			{
				DateTime dateTime;
				// Exact day-first formats are tried first, so text like "05.03.20" uses the
				// two-digit-year rule of the current culture's calendar; surrounding spaces are
				// allowed.
				if (DateTime.TryParseExact((string)value,
					new string[] { "dd.MM.yyyy", "dd.MM.yy" },
					CultureInfo.CurrentCulture.DateTimeFormat,
					DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite,
					out dateTime))
					return dateTime;

				double number;
				// A date cell that arrives as a serial number in text is read here as an OLE
				// Automation date. Only unsigned whole numbers such as " 45000 " parse, because
				// the styles leave out AllowDecimalPoint and AllowLeadingSign. FromOADate throws
				// for values outside the OLE date range.
				if (double.TryParse((string)value, 
					NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, 
					CultureInfo.CurrentCulture.NumberFormat, 
					out number))
					return DateTime.FromOADate(number);
			}

			// Non-string values and strings that fail both parses end up here.
			return Utils.GetDate(value);
		}

		public static string GetString(object value)
		{
			if (value == null)
				return null;

			if (value == DBNull.Value)
				return null;

			if (value is string)
				return ((string)value).Trim();

			// Other types are converted by Utils, and the result is trimmed like a string cell
			// would be.
			return Utils.GetString(value).Trim();
		}

		public static decimal GetDecimal(object value)
		{
			if (value == null)
				return 0;

			if (value == DBNull.Value)
				return 0;

			if (value is Decimal)
				return (Decimal)value;

			if (value is double)
				return Convert.ToDecimal((double)value);

			if (value is int)
				return Convert.ToDecimal((int)value);

			if (value is long)
				return Convert.ToDecimal((long)value);

			return Utils.GetDecimal(value);
		}

		public static double GetDouble(object value)
		{
			if (value == null)
				return 0;

			if (value == DBNull.Value)
				return 0;

			if (value is Double)
				return (Double)value;

			if (value is decimal)
				return Convert.ToDouble((decimal)value);

			if (value is int)
				return Convert.ToDouble((int)value);

			if (value is long)
				return Convert.ToDouble((long)value);

			return Convert.ToDouble(Utils.GetDecimal(value));
		}

		public static int GetInt(object value)
		{
			if (value == null)
				return 0;

			if (value == DBNull.Value)
				return 0;

			if (value is int)
				return (int)value;

			// Convert.ToInt32 rounds to the nearest even integer, so 2.5 gives 2 and 3.5 gives 4;
			// values outside the int range throw OverflowException.
			if (value is double)
				return Convert.ToInt32((double)value);

			if (value is decimal)
				return Convert.ToInt32((decimal)value);

			// A long beyond the int range throws OverflowException instead of wrapping.
			if (value is long)
				return Convert.ToInt32((long)value);

			return Utils.GetInt(value);
		}

		public static long GetLong(object value)
		{
			if (value == null)
				return 0;

			if (value == DBNull.Value)
				return 0;

			if (value is long)
				return (long)value;

			// Rounds half to even, as GetInt does.
			if (value is double)
				return Convert.ToInt64((double)value);

			if (value is decimal)
				return Convert.ToInt64((decimal)value);

			if (value is int)
				return Convert.ToInt64((int)value);

			return Utils.GetLong(value);
		}

		public static Guid GetGuid(object value)
		{
			if (value == null)
				return Guid.Empty;

			if (value == DBNull.Value)
				return Guid.Empty;

			if (value is Guid)
				return (Guid)value;

			return Utils.GetGuid(value);
		}

		public static bool GetBool(object value)
		{
			if (value == null)
				return false;

			if (value == DBNull.Value)
				return false;

			if (value is bool)
				return (bool)value;

			return Utils.GetBool(value);
		}
	}
}
