/*
 * Lazily created shared object that opens SQL connections and transactions from the configured
 * connection string. StartTransaction opens a new connection through the provider and begins a
 * transaction on it; CommitTransaction or RollbackTransaction must then be called with that
 * transaction, since they also close and release its connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using ralraRex.Common.ConfigSystem;
using ralraRex.Interfaces;

namespace ralraRex.ConnectionManager
{
	/// <summary>
	/// Provides connections and transactions for the configured database.
	/// </summary>
	public class ConnectionObject
	{
		private static ConnectionObject iInstance;
		private IProviderBase iProviderBase ;

		public static ConnectionObject Instance
		{
			get 
			{
				if ( iInstance == null )
				{
					iInstance=new ConnectionObject();
				}
				return iInstance;
			}
		}

		public IProviderBase ProviderBase
		{
			get
			{
				return iProviderBase;
			}
		}

		public string ConnectionString
		{
			get
			{
				return Configuration.ConnectionString;
			}
		}

		public ConnectionObject()
		{
			iProviderBase=new SQLDataProvider();
		}

		/// <summary>
		/// Builds a SqlConnection directly rather than through the provider, and leaves it
		/// unopened.
		/// </summary>
		public IDbConnection CreateConnection()
		{
			return new SqlConnection(Configuration.ConnectionString);
		}

		public IDbTransaction StartTransaction()
		{
			// ReadCommitted is the default isolation level.
			return StartTransaction(IsolationLevel.ReadCommitted);
		}

		public IDbTransaction StartTransaction(IsolationLevel level)
		{
			IDbConnection iConn;
			IDbTransaction iTrans ;
			
			try
			{
				iConn=iProviderBase.CreateConnection(Configuration.ConnectionString);
				iConn.Open();
				
				iTrans= iConn.BeginTransaction(level);
			}
			catch( Exception ex )
			{
				throw ex ;
			}
			return iTrans ;
		}

		public void CommitTransaction( IDbTransaction aTransaction )
		{
			IDbConnection conn;
			try
			{
				// The connection is taken before Commit because a completed transaction may no
				// longer report its connection, and it is still needed for closing.
				conn=aTransaction.Connection;
				aTransaction.Commit();
				conn.Close();
				iProviderBase.DisposeDataObject(conn);
			}
			catch( Exception ex )
			{
				throw ex;
			}
		}
 
		public void RollbackTransaction(IDbTransaction aTransaction)
		{
			IDbConnection conn;
			try
			{
				// Captured before Rollback for the same reason as in CommitTransaction, so the
				// connection can still be closed and released.
				conn=aTransaction.Connection;
				aTransaction.Rollback();
				conn.Close();
				iProviderBase.DisposeDataObject(conn);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
	}
}
