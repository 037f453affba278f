using System;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Server
{
	public static class SqlCommandExtensions
	{
		/// <summary>
		/// The value of the command's parameter (an output one after the run) as a Guid;
		/// Guid.Empty for NULL.
		/// </summary>
		public static Guid GetGuid(this SqlCommand command, string parameterName)
		{
			return command.Parameters[parameterName].Value.GetGuid();
		}
	}
}
