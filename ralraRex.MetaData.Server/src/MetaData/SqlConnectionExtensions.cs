using System.Data;
using System.Data.SqlClient;

namespace ralraRex.MetaData
{
	public static class SqlConnectionExtensions
	{
		/// <summary>
		/// Opens the connection unless it is open already, so a method may be handed an open one.
		/// </summary>
		public static void OpenConnection(this SqlConnection connection)
		{
			if (connection.State != ConnectionState.Open)
				connection.Open();
		}
	}
}
