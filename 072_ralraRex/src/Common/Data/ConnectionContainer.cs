/*
 * Pairs a database connection with its connection string and the owning ConnectionManager; the
 * string is copied from the connection when the container is created and whenever DbConnection is
 * replaced.
 */
using System.Data;

namespace ralraRex.Common.Data
{
	internal class ConnectionContainer
	{
		private IDbConnection dbConnection;
		private string connectionString;
		protected ConnectionManager manager;

		public IDbConnection DbConnection
		{
			get{return dbConnection;}
			// Reassigning the connection also refreshes the cached ConnectionString.
			set
			{
				dbConnection=value;
				this.connectionString=value.ConnectionString;
			}
		}

		public string ConnectionString
		{
			get{return connectionString;}
		}

		public ConnectionContainer(IDbConnection dbConnection, ConnectionManager manager)
		{
			this.dbConnection = dbConnection;
			this.connectionString = dbConnection.ConnectionString;
			this.manager = manager;
		}

		public virtual void Open()
		{
			this.dbConnection.Open();
		}

		public void Close()
		{
			this.dbConnection.Close();
		}
	}
}
