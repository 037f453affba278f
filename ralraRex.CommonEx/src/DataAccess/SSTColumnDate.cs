using System;
using System.Globalization;

namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// A date field written in the given format (e.g. dd.MM.yyyy); its value is a DateTime.
	/// </summary>
	public class SSTColumnDate : SSTColumn
	{
		private readonly string _format;

		public SSTColumnDate(string name, string format)
			: base(name, format.Length)
		{
			_format = format;
		}

		public override object Parse(string text)
		{
			DateTime result;
			if (text == null || !DateTime.TryParseExact(text.Trim(), _format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
				return null;
			return result;
		}
	}
}
