/*
 * Maps a yes/no column to LOGICAL for FoxProPlus files and BIT for every other format.
 */
namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// A logical (yes/no) column.
	/// </summary>
	public class DbfColumnBool : DbfColumn
	{
		public DbfColumnBool(string name)
			: base(name)
		{
		}

		public override string SqlType(FileFormat format)
		{
			return format == FileFormat.FoxProPlus ? "LOGICAL" : "BIT";
		}
	}
}
