using System.Data;
using System.Data.Common;

namespace ralraRex.MetaData.Server
{
	public static class DbCommandExtensions
	{
		/// <summary>
		/// The first column of the first row of a command held as a DbCommand: a SqlDbCommand
		/// runs as its AsScalar does, another command on its own connection (opened for the run
		/// when closed).
		/// </summary>
		public static object AsScalar(this DbCommand command)
		{
			SqlDbCommand sqlDbCommand = command as SqlDbCommand;
			if (sqlDbCommand != null)
				return sqlDbCommand.AsScalar();
			bool opened = command.Connection.State != ConnectionState.Open;
			if (opened)
				command.Connection.Open();
			try
			{
				return command.ExecuteScalar();
			}
			finally
			{
				if (opened)
					command.Connection.Close();
			}
		}
	}
}
