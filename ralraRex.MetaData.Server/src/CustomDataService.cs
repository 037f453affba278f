using System;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Short forms for the server's commands: a stored procedure or SQL text with its parameters,
	/// run on the server's database when the caller asks for the result in the form it needs
	/// (AsNonQuery, AsScalar, AsDataSet).
	/// </summary>
	public static class CustomDataService
	{
		public static SqlDbCommand ExecStoredProc(string procedureName, params SqlParameter[] parameters)
		{
			return new SqlDbCommand(procedureName, CommandType.StoredProcedure, parameters);
		}

		public static SqlDbCommand ExecText(string commandText, params SqlParameter[] parameters)
		{
			return new SqlDbCommand(commandText, CommandType.Text, parameters);
		}

		/// <summary>
		/// The value goes to the command as given: null leaves the procedure's default.
		/// </summary>
		public static SqlParameter CreateSqlParameter(string name, SqlDbType type, object value)
		{
			SqlParameter parameter = new SqlParameter(name, type);
			parameter.Value = value;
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
	}
}
