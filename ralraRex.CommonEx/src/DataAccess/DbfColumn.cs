namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// A column of a DBF table: its name and its type as the table's CREATE TABLE states it.
	/// </summary>
	public abstract class DbfColumn
	{
		private readonly string _name;

		protected DbfColumn(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// The column's type in CREATE TABLE of a file of this format.
		/// </summary>
		public abstract string SqlType(FileFormat format);
	}
}
