/*
 * Builds one shared ru-RU number format when the type is first used, with two decimal digits, a
 * hyphen as decimal separator and an empty currency symbol.
 */
using System.Globalization;

namespace ralraRex.Invoice.Client
{
	public class FormatUtils
	{
		private static NumberFormatInfo nfi;
		static FormatUtils()
		{
			nfi = new CultureInfo("ru-RU", false).NumberFormat;
			nfi.CurrencyDecimalSeparator = "-";
			nfi.CurrencyDecimalDigits = 2;
			nfi.CurrencySymbol = "";
			nfi.NumberDecimalDigits = 2;
			nfi.NumberDecimalSeparator = "-";
		}

		public static NumberFormatInfo CustomNumerFormat
		{
			get { return nfi; }
		}
	}
}
