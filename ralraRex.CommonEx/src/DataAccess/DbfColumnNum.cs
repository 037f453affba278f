using System.Globalization;

namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// A number column: its width (with sign and point) and its digits after the point.
	/// </summary>
	public class DbfColumnNum : DbfColumn
	{
		private readonly int _length;
		private readonly int _decimals;

		public DbfColumnNum(string name, int length, int decimals)
			: base(name)
		{
			_length = length;
			_decimals = decimals;
		}

		public int Length
		{
			get { return _length; }
		}

		public int Decimals
		{
			get { return _decimals; }
		}

		public override string SqlType(FileFormat format)
		{
			return "NUMERIC(" + _length.ToString(CultureInfo.InvariantCulture) + ", " + _decimals.ToString(CultureInfo.InvariantCulture) + ")";
		}
	}
}
