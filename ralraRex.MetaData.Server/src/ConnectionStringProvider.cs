using ralraRex.Common;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// The connection string of the process: Current is the provider the data layer
	/// (CustomDataService, DataService_BL) reads its database from. Until a program sets another,
	/// it is the server's configured one (the ConnectionString setting, through BLProvider).
	/// </summary>
	public class ConnectionStringProvider : IConnectionStringProvider
	{
		private static IConnectionStringProvider current = new ConnectionStringProvider();

		public static IConnectionStringProvider Current
		{
			get { return current; }
			set { current = value; }
		}

		public string ConnectionString
		{
			get { return BLProvider.Current.ConnectionString; }
		}
	}
}
