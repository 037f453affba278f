/*
 * Base class for lot enumerators. It holds a connection string provider, a command timeout and a
 * lazily created connection, which Dispose releases only if it was ever created. Derived classes
 * supply the count command. GetTotalCount runs that command on its own short-lived connection
 * under a read-uncommitted transaction and supports cancellation.
 */
using Dapper;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using System;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Threading;

namespace ralraRex.PList.Data.PriceUpdater
{
	public abstract class BaseLotEnumerator : IDisposable
	{
		protected readonly IConnectionStringProvider ConnectionStringProvider;
		protected readonly Lazy<SqlConnection> LazyConnection;
		protected readonly TimeSpan Timeout;

		protected BaseLotEnumerator(IConnectionStringProvider connectionStringProvider, TimeSpan timeout)
		{
			if (connectionStringProvider == null) throw new ArgumentNullException(nameof(connectionStringProvider));
			
			ConnectionStringProvider = connectionStringProvider;
			Timeout = timeout;

			// The factory only constructs the connection and does not open it. Lazy<T> in its
			// default mode creates it at most once, even across threads.
			LazyConnection = new Lazy<SqlConnection>(
				() =>
				{
					var result = new SqlConnection(ConnectionStringProvider.ConnectionString);
					return result;
				});
		}

		protected abstract void InitializeTotalCountCommand(SqlCommand command);

		public virtual int GetTotalCount(CancellationToken cancellationToken)
		{
			using (var conn = new SqlConnection(ConnectionStringProvider.ConnectionString))
			{
				conn.OpenConnection();
				using (var transaction = conn.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted))
				using (var command = conn.CreateCommand())
				{
					command.Transaction = transaction;
					// TotalSeconds is truncated to an int, so 90.7 seconds becomes 90. A zero
					// timespan gives 0, which SqlCommand treats as no time limit.
					command.CommandTimeout = (int)Timeout.TotalSeconds;
					this.InitializeTotalCountCommand(command);

					object totalRecordCountObject = null;
					// Cancelling the token calls command.Cancel. The server error that follows is
					// recognised by its English or Russian message text and becomes a count of 0.
					// Any other SqlException is rethrown.
					using (cancellationToken.Register(() => command.Cancel()))
					{
						try
						{
							totalRecordCountObject = command.ExecuteScalar();
						}
						catch (SqlException sqlException)
						{
							foreach (SqlError error in sqlException.Errors)
							{
								if (error.Message?.Contains("Operation cancelled by user") == true || error.Message?.Contains("Операция отменена пользователем") == true)
								{
									totalRecordCountObject = 0;
									break;
								}
							}
							if (totalRecordCountObject == null) throw;
						}
					}

					// The scalar is unboxed directly, so the derived count command must return a
					// non-null int.
					return (int)totalRecordCountObject;
				}
			}
		}

		public void Dispose()
		{
			if (LazyConnection.IsValueCreated)
			{
				LazyConnection.Value.Dispose();
			}
		}
	}
}
