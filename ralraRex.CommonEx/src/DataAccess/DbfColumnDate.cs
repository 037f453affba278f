/*
 * A date column, typed DATE in CREATE TABLE whatever the file format.
 */
namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// A date column.
	/// </summary>
	public class DbfColumnDate : DbfColumn
	{
		public DbfColumnDate(string name)
			: base(name)
		{
		}

		public override string SqlType(FileFormat format)
		{
			return "DATE";
		}
	}
}
