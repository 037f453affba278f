using System.Globalization;

namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// A number field with the given digits after its decimal separator; its value is a decimal.
	/// </summary>
	public class SSTColumnNumber : SSTColumn
	{
		private readonly int _precision;
		private readonly char _decimalSeparator;

		public SSTColumnNumber(string name, int length, int precision, char decimalSeparator)
			: base(name, length)
		{
			_precision = precision;
			_decimalSeparator = decimalSeparator;
		}

		public int Precision
		{
			get { return _precision; }
		}

		public override object Parse(string text)
		{
			if (text == null)
				return null;
			string value = text.Trim().Replace(_decimalSeparator, '.');
			decimal result;
			if (value.Length == 0 || !decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
				return null;
			return result;
		}
	}
}
