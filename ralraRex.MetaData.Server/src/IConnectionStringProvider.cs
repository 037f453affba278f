namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Gives the connection string of the database a component works with.
	/// </summary>
	public interface IConnectionStringProvider
	{
		string ConnectionString { get; }
	}
}
