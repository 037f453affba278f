using System;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// A command of CustomDataService: it runs on its own connection to the server's database
	/// each time one of the As methods asks for its result.
	/// </summary>
	public class SqlDbCommand
	{
		private readonly string commandText;
		private readonly CommandType commandType;
		private readonly SqlParameter[] parameters;
		private readonly string connectionString;

		public SqlDbCommand(string commandText, CommandType commandType, SqlParameter[] parameters)
			: this(commandText, commandType, parameters, new DataService_BL().ConnectionString)
		{
		}

		public SqlDbCommand(string commandText, CommandType commandType, SqlParameter[] parameters, string connectionString)
		{
			this.commandText = commandText;
			this.commandType = commandType;
			this.parameters = parameters ?? new SqlParameter[0];
			this.connectionString = connectionString;
		}

		/// <summary>
		/// The number of rows the command changed.
		/// </summary>
		public int AsNonQuery()
		{
			return Run(command => command.ExecuteNonQuery());
		}

		/// <summary>
		/// The first column of the first row; null when there is no row.
		/// </summary>
		public object AsScalar()
		{
			return Run(command => command.ExecuteScalar());
		}

		public DataSet AsDataSet()
		{
			return Run(command =>
			{
				DataSet result = new DataSet();
				new SqlDataAdapter(command).Fill(result);
				return result;
			});
		}

		/// <summary>
		/// The parameters are lent to the command for the run and handed back afterwards, so the
		/// caller reads its output parameters from them and the command can run again.
		/// </summary>
		private T Run<T>(Func<SqlCommand, T> execute)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			using (SqlCommand command = new SqlCommand(commandText, connection))
			{
				command.CommandType = commandType;
				command.Parameters.AddRange(parameters);
				try
				{
					connection.Open();
					return execute(command);
				}
				finally
				{
					command.Parameters.Clear();
				}
			}
		}
	}
}
