using System;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// The server's commands in short form. The static Exec methods give a command for a stored
	/// procedure or SQL text with its parameters, run when the caller asks for its result
	/// (AsNonQuery, AsScalar, AsDataSet, AsCustomDataServiceReader).
	/// An instance made with new is a session: while it lives, the commands of this thread run on
	/// its connection once it is open (OpenConnection), and in its transaction once one is begun,
	/// so temporary tables and a transaction span several calls. Disposing it rolls back a
	/// transaction left open and closes the connection.
	/// </summary>
	public class CustomDataService : SqlDbCommand
	{
		[ThreadStatic]
		private static CustomDataService current;

		private readonly bool isSession;
		private readonly CustomDataService previous;
		private SqlTransaction transaction;

		public CustomDataService()
			: base(new SqlCommand())
		{
			isSession = true;
			previous = current;
			current = this;
		}

		private CustomDataService(string commandText, CommandType commandType, int timeout, SqlParameter[] parameters)
			: base(commandText, commandType, parameters)
		{
			if (timeout >= 0)
				CommandTimeout = timeout;
		}

		private CustomDataService(SqlCommand command)
			: base(command)
		{
		}

		/// <summary>
		/// The innermost session of this thread; null when there is none.
		/// </summary>
		internal static CustomDataService Current
		{
			get { return current; }
		}

		internal bool IsOpen
		{
			get { return SqlCommand.Connection != null && SqlCommand.Connection.State == ConnectionState.Open; }
		}

		/// <summary>
		/// The session's connection to ConnectionStringProvider.Current, made on first use (a
		/// command's own connection, if it has one).
		/// </summary>
		public new SqlConnection Connection
		{
			get
			{
				if (isSession && SqlCommand.Connection == null)
					SqlCommand.Connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString);
				return SqlCommand.Connection;
			}
		}

		public new SqlTransaction Transaction
		{
			get { return transaction; }
		}

		#region Session

		public void OpenConnection()
		{
			Connection.OpenConnection();
		}

		public void BeginTransaction()
		{
			transaction = Connection.BeginTransaction();
		}

		public void Commit()
		{
			transaction.Commit();
			transaction = null;
		}

		public void Rollback()
		{
			transaction.Rollback();
			transaction = null;
		}

		/// <summary>
		/// Runs the command on the session's connection (opened when closed), in its transaction.
		/// </summary>
		public int ExecuteNonQuery(SqlCommand command)
		{
			Bind(command);
			return command.ExecuteNonQuery();
		}

		public DataSet ExecuteDataSet(SqlCommand command)
		{
			Bind(command);
			DataSet result = new DataSet();
			using (SqlDataAdapter adapter = new SqlDataAdapter(command))
				adapter.Fill(result);
			return result;
		}

		/// <summary>
		/// A bulk copy into the session's database, in its transaction.
		/// </summary>
		public SqlBulkCopy Bulk()
		{
			OpenConnection();
			return new SqlBulkCopy(Connection, SqlBulkCopyOptions.Default, transaction);
		}

		private void Bind(SqlCommand command)
		{
			OpenConnection();
			command.Connection = Connection;
			command.Transaction = transaction;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && isSession)
			{
				if (transaction != null)
				{
					transaction.Dispose();
					transaction = null;
				}
				if (SqlCommand.Connection != null)
					SqlCommand.Connection.Dispose();
				if (current == this)
					current = previous;
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Commands

		public static CustomDataService ExecStoredProc(string procedureName, params SqlParameter[] parameters)
		{
			return new CustomDataService(procedureName, CommandType.StoredProcedure, -1, parameters);
		}

		/// <summary>
		/// timeout: the command's time limit in seconds (0 for none).
		/// </summary>
		public static CustomDataService ExecStoredProc(string procedureName, int timeout, params SqlParameter[] parameters)
		{
			return new CustomDataService(procedureName, CommandType.StoredProcedure, timeout, parameters);
		}

		public static CustomDataService ExecText(string commandText, params SqlParameter[] parameters)
		{
			return new CustomDataService(commandText, CommandType.Text, -1, parameters);
		}

		/// <summary>
		/// The caller's command, run as it is set up.
		/// </summary>
		public static CustomDataService Exec(SqlCommand command)
		{
			return new CustomDataService(command);
		}

		/// <summary>
		/// A command on the connection of this thread's session (in its transaction), else on a
		/// new connection to ConnectionStringProvider.Current that the caller opens or the As
		/// methods open for the run.
		/// </summary>
		public static SqlCommand CreateCommandText(string commandText, params SqlParameter[] parameters)
		{
			return CreateCommand(commandText, CommandType.Text, parameters);
		}

		public static SqlCommand CreateCommandStoredProc(string procedureName, params SqlParameter[] parameters)
		{
			return CreateCommand(procedureName, CommandType.StoredProcedure, parameters);
		}

		private static SqlCommand CreateCommand(string commandText, CommandType commandType, SqlParameter[] parameters)
		{
			SqlCommand command = new SqlCommand(commandText);
			command.CommandType = commandType;
			if (parameters != null)
				command.Parameters.AddRange(parameters);
			if (current != null)
			{
				command.Connection = current.Connection;
				command.Transaction = current.transaction;
			}
			else
			{
				command.Connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString);
			}
			return command;
		}

		/// <summary>
		/// Prepares the command for repeated runs, opening its connection first.
		/// </summary>
		public static void Prepare(SqlCommand command)
		{
			command.Connection.OpenConnection();
			command.Prepare();
		}

		#endregion

		#region Parameters

		/// <summary>
		/// The value goes to the command as given: null leaves the procedure's default.
		/// </summary>
		public static SqlParameter CreateSqlParameter(string name, SqlDbType type, object value)
		{
			SqlParameter parameter = new SqlParameter(name, type);
			parameter.Value = value;
			return parameter;
		}

		public static SqlParameter CreateSqlParameter(string name, SqlDbType type, int size, object value)
		{
			SqlParameter parameter = CreateSqlParameter(name, type, value);
			parameter.Size = size;
			return parameter;
		}

		/// <summary>
		/// Null and the empty values of a key (Guid.Empty, DateTime.MinValue) go to the command as
		/// NULL.
		/// </summary>
		public static SqlParameter CreateNullableSqlParameter(string name, SqlDbType type, object value)
		{
			if (value == null || (value is Guid && (Guid)value == Guid.Empty) || (value is DateTime && (DateTime)value == DateTime.MinValue))
				value = DBNull.Value;
			return CreateSqlParameter(name, type, value);
		}

		/// <summary>
		/// A parameter the procedure fills; the caller reads its Value after the run.
		/// </summary>
		public static SqlParameter CreateOutputSqlParameter(string name, SqlDbType type)
		{
			SqlParameter parameter = new SqlParameter(name, type);
			parameter.Direction = ParameterDirection.Output;
			return parameter;
		}

		#endregion
	}
}
