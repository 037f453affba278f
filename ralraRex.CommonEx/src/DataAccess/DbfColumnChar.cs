/*
 * A text column typed CHAR(width) in CREATE TABLE for any file format.
 */
using System.Globalization;

namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// A text column of the given width.
	/// </summary>
	public class DbfColumnChar : DbfColumn
	{
		private readonly int _length;

		public DbfColumnChar(string name, int length)
			: base(name)
		{
			_length = length;
		}

		public int Length
		{
			get { return _length; }
		}

		public override string SqlType(FileFormat format)
		{
			// Invariant culture keeps the number independent of the user's locale, so a width of
			// 40 gives CHAR(40).
			return "CHAR(" + _length.ToString(CultureInfo.InvariantCulture) + ")";
		}
	}
}
