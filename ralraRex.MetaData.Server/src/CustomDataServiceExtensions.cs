using System.Data.SqlClient;

namespace ralraRex.MetaData.Server
{
	public static class CustomDataServiceExtensions
	{
		/// <summary>
		/// The stored procedure of this name as a CustomDataService command.
		/// </summary>
		public static CustomDataService ExecStoredProc(this string procedureName, params SqlParameter[] parameters)
		{
			return CustomDataService.ExecStoredProc(procedureName, parameters);
		}
	}
}
