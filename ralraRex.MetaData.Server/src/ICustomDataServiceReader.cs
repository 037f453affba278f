namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Reads the result sets of a command itself (SqlDbCommand.AsCustomDataServiceReader); the
	/// reader stands on the first result set.
	/// </summary>
	public interface ICustomDataServiceReader
	{
		void Read(object sender, SqlDataReaderEventArgs e);
	}
}
