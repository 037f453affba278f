/*
 * Serves as its own ICustomFormatter, and formats any argument whose text parses as a decimal with
 * the given numeric format.
 */
using System;
using System.Globalization;

namespace ralraRex.Client.Core
{
	//Форматизатор TextEdit'a и др. для выводв целочисленных значений с форматом
	internal class ralraRexTextEditNumFormatter : IFormatProvider, ICustomFormatter
	{
		public object GetFormat(System.Type type)
		{
			if (type == typeof(ICustomFormatter))
			{
				return this;
			}
			return null;
		}

		//Форматизация
		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			decimal retval;

			// Only digits and a decimal point are accepted, read with en-US rules, so "12.5" with
			// format "0.00" gives 12.50 in current-culture notation, while a negative int falls
			// through to its own IFormattable formatting.
			if (arg != null && decimal.TryParse(arg.ToString(), NumberStyles.AllowDecimalPoint, new CultureInfo("en-US"), out retval))
			{
				return retval.ToString(format);
			}
			else if (arg is IFormattable)
			{
				return ((IFormattable)arg).ToString(format, formatProvider);
			}
			else if (arg != null)
			{
				return arg.ToString();
			}
			else
			{
				return string.Empty;
			}
		}
	}
}
