namespace ralraRex.ChangeLog
{
	/// <summary>
	/// The sink of the change log: MongoDB, or the REST service (over HTTP) that passes entries
	/// on to RabbitMQ.
	/// </summary>
	public enum TypeLogWriter
	{
		MongoDb = 0,
		Mongo = MongoDb,
		Rest = 1,
		Http = Rest
	}
}
