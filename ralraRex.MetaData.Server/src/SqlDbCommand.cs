using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// A SqlCommand that runs when one of the As methods asks for its result in the form the
	/// caller needs. A command without a connection of its own runs on the connection of the
	/// CustomDataService session open on this thread (in its transaction), else on a connection
	/// to ConnectionStringProvider.Current opened for the run; a command with a closed connection
	/// is opened for the run and closed after it.
	/// </summary>
	public class SqlDbCommand : DbCommand
	{
		private readonly SqlCommand command;
		// Lent to the command for each run and handed back afterwards, so the caller reads its
		// output parameters from them and may use them again.
		private readonly SqlParameter[] parameters;

		public SqlDbCommand(string commandText, CommandType commandType, params SqlParameter[] parameters)
		{
			command = new SqlCommand(commandText);
			command.CommandType = commandType;
			this.parameters = parameters ?? new SqlParameter[0];
		}

		/// <summary>
		/// Runs the caller's command with its own parameters and settings.
		/// </summary>
		public SqlDbCommand(SqlCommand command)
		{
			this.command = command;
			parameters = new SqlParameter[0];
		}

		public SqlCommand SqlCommand
		{
			get { return command; }
		}

		public new SqlConnection Connection
		{
			get { return command.Connection; }
			set { command.Connection = value; }
		}

		public new SqlTransaction Transaction
		{
			get { return command.Transaction; }
			set { command.Transaction = value; }
		}

		public new SqlParameterCollection Parameters
		{
			get { return command.Parameters; }
		}

		#region As

		/// <summary>
		/// The number of rows the command changed.
		/// </summary>
		public int AsNonQuery()
		{
			return Run(c => c.ExecuteNonQuery());
		}

		/// <summary>
		/// The first column of the first row; null when there is no row.
		/// </summary>
		public object AsScalar()
		{
			return Run(c => c.ExecuteScalar());
		}

		public DataSet AsDataSet()
		{
			return Run(c =>
			{
				DataSet result = new DataSet();
				using (SqlDataAdapter adapter = new SqlDataAdapter(c))
					adapter.Fill(result);
				return result;
			});
		}

		/// <summary>
		/// A new T reads the command's result sets.
		/// </summary>
		public T AsCustomDataServiceReader<T>() where T : ICustomDataServiceReader, new()
		{
			T reader = new T();
			AsCustomDataServiceReader(reader);
			return reader;
		}

		public void AsCustomDataServiceReader(ICustomDataServiceReader reader)
		{
			Run(c =>
			{
				using (SqlDataReader dataReader = c.ExecuteReader())
					reader.Read(this, new SqlDataReaderEventArgs(dataReader));
				return 0;
			});
		}

		private T Run<T>(Func<SqlCommand, T> execute)
		{
			SqlConnection ownConnection = null;
			bool lent = false;
			bool opened = false;
			bool added = false;
			CustomDataService session = CustomDataService.Current;
			try
			{
				if (command.Connection == null)
				{
					if (session != null && session.IsOpen)
					{
						command.Connection = session.Connection;
						lent = true;
					}
					else
					{
						ownConnection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString);
						command.Connection = ownConnection;
					}
				}
				if (session != null && command.Connection == session.SqlCommand.Connection)
					command.Transaction = session.Transaction;
				if (command.Connection.State != ConnectionState.Open)
				{
					command.Connection.Open();
					opened = true;
				}
				command.Parameters.AddRange(parameters);
				added = true;
				return execute(command);
			}
			finally
			{
				if (added)
				{
					foreach (SqlParameter parameter in parameters)
						command.Parameters.Remove(parameter);
				}
				if (ownConnection != null || lent)
				{
					command.Transaction = null;
					command.Connection = null;
				}
				if (ownConnection != null)
					ownConnection.Dispose();
				else if (opened)
					command.Connection.Close();
			}
		}

		#endregion

		#region DbCommand

		public override string CommandText
		{
			get { return command.CommandText; }
			set { command.CommandText = value; }
		}

		public override int CommandTimeout
		{
			get { return command.CommandTimeout; }
			set { command.CommandTimeout = value; }
		}

		public override CommandType CommandType
		{
			get { return command.CommandType; }
			set { command.CommandType = value; }
		}

		public override bool DesignTimeVisible
		{
			get { return command.DesignTimeVisible; }
			set { command.DesignTimeVisible = value; }
		}

		public override UpdateRowSource UpdatedRowSource
		{
			get { return command.UpdatedRowSource; }
			set { command.UpdatedRowSource = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return command.Connection; }
			set { command.Connection = (SqlConnection)value; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return command.Parameters; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return command.Transaction; }
			set { command.Transaction = (SqlTransaction)value; }
		}

		public override void Cancel()
		{
			command.Cancel();
		}

		public override int ExecuteNonQuery()
		{
			return AsNonQuery();
		}

		public override object ExecuteScalar()
		{
			return AsScalar();
		}

		public override void Prepare()
		{
			command.Prepare();
		}

		protected override DbParameter CreateDbParameter()
		{
			return command.CreateParameter();
		}

		/// <summary>
		/// The reader holds the command's connection: the caller opens it (an open session's
		/// connection is used as it is).
		/// </summary>
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			CustomDataService session = CustomDataService.Current;
			if (command.Connection == null && session != null && session.IsOpen)
			{
				command.Connection = session.Connection;
				command.Transaction = session.Transaction;
			}
			return command.ExecuteReader(behavior);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				command.Dispose();
			base.Dispose(disposing);
		}

		#endregion
	}
}
