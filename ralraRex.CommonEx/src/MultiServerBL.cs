using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx
{
	/// <summary>
	/// Runs commands on the workstation's own database or on the server's one (see ServerType),
	/// and keeps whether the server is reachable: a command for no database in particular goes to
	/// the server while it is online and to the workstation's database otherwise. The connection
	/// strings come from the program's configuration (connectionStrings, else appSettings:
	/// ServerConnectionString, LocalConnectionString); without them both are the program's
	/// database (ConnectionStringProvider.Current).
	/// </summary>
	public class MultiServerBL
	{
		private static readonly object Sync = new object();
		private static readonly Dictionary<ServerType, SqlTransaction> Transactions = new Dictionary<ServerType, SqlTransaction>();
		private static OnlineState _onlineState = OnlineState.Online;

		public static event OnlineStateChangedHandler OnlineStateChanged;

		public static event TestServerConnectionHandler TestServerConnectionEvent;

		private static string FromConfiguration(string name)
		{
			ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
			if (settings != null && !string.IsNullOrEmpty(settings.ConnectionString))
				return settings.ConnectionString;
			string value = ConfigurationManager.AppSettings[name];
			return string.IsNullOrEmpty(value) ? null : value;
		}

		/// <summary>
		/// The server's database.
		/// </summary>
		public static string ServerConnectionString
		{
			get { return FromConfiguration("ServerConnectionString") ?? ConnectionStringProvider.Current.ConnectionString; }
		}

		/// <summary>
		/// The workstation's own database.
		/// </summary>
		public static string ClientConnectionString
		{
			get { return FromConfiguration("LocalConnectionString") ?? ConnectionStringProvider.Current.ConnectionString; }
		}

		public static OnlineState OnlineState
		{
			get { return _onlineState; }
		}

		private static void SetState(OnlineState state, Exception error)
		{
			if (_onlineState == state)
				return;
			_onlineState = state;
			OnlineStateChangedHandler handler = OnlineStateChanged;
			if (handler != null)
				handler(state, error);
		}

		/// <summary>
		/// The server was lost: commands go to the workstation's database until it is back.
		/// </summary>
		public static void TakeOffline(Exception error)
		{
			SetState(OnlineState.Offline, error);
		}

		/// <summary>
		/// The server is back.
		/// </summary>
		public static void BringOnline()
		{
			SetState(OnlineState.Online, null);
		}

		/// <summary>
		/// The workstation works on its own database by choice.
		/// </summary>
		public static void SetDisconnectedMode()
		{
			SetState(OnlineState.Disconnected, null);
		}

		/// <summary>
		/// Tries the server's database; tells TestServerConnectionEvent how it went.
		/// </summary>
		public static bool TestServerConnection()
		{
			string error = null;
			try
			{
				using (SqlConnection connection = new SqlConnection(ServerConnectionString))
				{
					connection.Open();
					using (SqlCommand command = new SqlCommand("SELECT 1", connection))
						command.ExecuteScalar();
				}
			}
			catch (SqlException exception)
			{
				error = exception.Message;
			}
			catch (InvalidOperationException exception)
			{
				error = exception.Message;
			}
			TestServerConnectionHandler handler = TestServerConnectionEvent;
			if (handler != null)
				handler(error == null, error);
			return error == null;
		}

		private static ServerType Current
		{
			get { return _onlineState == OnlineState.Online || _onlineState == OnlineState.HalfOnline ? ServerType.Server : ServerType.Local; }
		}

		private static string ConnectionString(ServerType serverType)
		{
			return serverType == ServerType.Local ? ClientConnectionString : ServerConnectionString;
		}

		/// <summary>
		/// A new (closed) connection to the server's database.
		/// </summary>
		public static SqlConnection CreateServerConnection()
		{
			return new SqlConnection(ServerConnectionString);
		}

		public static DataService_BL GetDataService()
		{
			return GetDataService(Current);
		}

		public static DataService_BL GetDataService(ServerType serverType)
		{
			return new DataService_BL(ConnectionString(serverType == ServerType.Both ? ServerType.Server : serverType));
		}

		public static DataSet Exec(string sql)
		{
			return Exec(sql, Current);
		}

		public static DataSet Exec(string sql, ServerType serverType)
		{
			SqlCommand command = new SqlCommand(sql);
			return RunSqlCommand(ref command, serverType);
		}

		public static DataSet RunSqlCommand(ref SqlCommand command)
		{
			return RunSqlCommand(ref command, Current);
		}

		/// <summary>
		/// Runs the command on the database and returns its result sets (for Both, those of the
		/// workstation's database). Inside a transaction begun for the database the command joins
		/// it. A server that can't be reached is taken offline.
		/// </summary>
		public static DataSet RunSqlCommand(ref SqlCommand command, ServerType serverType)
		{
			if (serverType == ServerType.Both)
			{
				Run(command, ServerType.Server);
				return Run(command, ServerType.Local);
			}
			return Run(command, serverType);
		}

		private static DataSet Run(SqlCommand command, ServerType serverType)
		{
			DataSet result = new DataSet();
			SqlTransaction transaction;
			lock (Sync)
				Transactions.TryGetValue(serverType, out transaction);
			try
			{
				if (transaction != null)
				{
					command.Connection = transaction.Connection;
					command.Transaction = transaction;
					new SqlDataAdapter(command).Fill(result);
					return result;
				}
				using (SqlConnection connection = new SqlConnection(ConnectionString(serverType)))
				{
					command.Connection = connection;
					command.Transaction = null;
					new SqlDataAdapter(command).Fill(result);
					command.Connection = null;
					return result;
				}
			}
			catch (SqlException exception)
			{
				if (serverType == ServerType.Server && _onlineState == OnlineState.Online && exception.Class >= 20)
					TakeOffline(exception);
				throw;
			}
		}

		/// <summary>
		/// Begins a transaction on the database: the commands run on it join the transaction until
		/// it is committed or rolled back.
		/// </summary>
		public static void BeginTransaction(ServerType serverType)
		{
			lock (Sync)
			{
				if (Transactions.ContainsKey(serverType))
					throw new InvalidOperationException("Транзакция уже начата");
				SqlConnection connection = new SqlConnection(ConnectionString(serverType));
				connection.Open();
				Transactions[serverType] = connection.BeginTransaction();
			}
		}

		public static void CommitTransaction(ServerType serverType)
		{
			End(serverType, true);
		}

		public static void RollbackTransaction(ServerType serverType)
		{
			End(serverType, false);
		}

		private static void End(ServerType serverType, bool commit)
		{
			SqlTransaction transaction;
			lock (Sync)
			{
				if (!Transactions.TryGetValue(serverType, out transaction))
					return;
				Transactions.Remove(serverType);
			}
			SqlConnection connection = transaction.Connection;
			try
			{
				if (commit)
					transaction.Commit();
				else
					transaction.Rollback();
			}
			finally
			{
				if (connection != null)
					connection.Dispose();
			}
		}
	}
}
