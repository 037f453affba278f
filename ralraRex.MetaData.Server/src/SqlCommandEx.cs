/*
 * Wraps a SqlCommand made on the caller's connection. Its settings and parameters pass straight
 * through to that command, the parameter helpers hand it to DalcUtils, and the Execute methods run
 * it unchanged, so the caller must open the connection first. The SqlCommand property exposes the
 * inner command for anything the wrapper lacks.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Common;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// A SqlCommand with the parameter helpers of the data layer (DalcUtils): a value-typed input
	/// parameter, an input-output one with its size.
	/// </summary>
	public class SqlCommandEx : IDisposable
	{
		/// <summary>
		/// Made by the constructor and owned by this wrapper; Dispose disposes it.
		/// </summary>
		private readonly SqlCommand sqlCommand;

		public SqlCommandEx(string commandText, SqlConnection connection)
		{
			sqlCommand = new SqlCommand(commandText, connection);
		}

		public SqlCommand SqlCommand
		{
			get { return sqlCommand; }
		}

		public CommandType CommandType
		{
			get { return sqlCommand.CommandType; }
			set { sqlCommand.CommandType = value; }
		}

		public int CommandTimeout
		{
			get { return sqlCommand.CommandTimeout; }
			set { sqlCommand.CommandTimeout = value; }
		}

		public SqlConnection Connection
		{
			get { return sqlCommand.Connection; }
			set { sqlCommand.Connection = value; }
		}

		public SqlTransaction Transaction
		{
			get { return sqlCommand.Transaction; }
			set { sqlCommand.Transaction = value; }
		}

		public SqlParameterCollection Parameters
		{
			get { return sqlCommand.Parameters; }
		}

		public void AddParameterIn(string name, SqlDbType type, object value)
		{
			DalcUtils.AddParameterIn(sqlCommand, name, type, value);
		}

		public void AddParameterIO(string name, SqlDbType type, int size, object value)
		{
			DalcUtils.AddParameterIO(sqlCommand, name, type, size, value);
		}

		/// <summary>
		/// The procedure's return value, read from the parameter after the run.
		/// </summary>
		public void AddParameterRet(string name)
		{
			DalcUtils.AddParameterRet(sqlCommand, name);
		}

		public int ExecuteNonQuery()
		{
			return sqlCommand.ExecuteNonQuery();
		}

		public object ExecuteScalar()
		{
			return sqlCommand.ExecuteScalar();
		}

		/// <summary>
		/// The caller disposes the reader; while it is open, the connection runs no other command.
		/// </summary>
		public SqlDataReader ExecuteReader()
		{
			return sqlCommand.ExecuteReader();
		}

		/// <summary>
		/// Disposes the command only; the connection stays the caller's and keeps its state.
		/// </summary>
		public void Dispose()
		{
			sqlCommand.Dispose();
		}
	}
}
