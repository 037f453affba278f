namespace ralraRex.ChangeLog.Mongo.Interfaces
{
	/// <summary>
	/// Where the change log is kept in MongoDB.
	/// </summary>
	public interface IMongoConfiguration
	{
		string Source { get; }

		string ConnectionString { get; }

		string DatabaseName { get; }

		string CollectionName { get; }

		void Load();
	}
}
