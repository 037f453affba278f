using System.Data;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx
{
	/// <summary>
	/// The system options (constants) of the database, table SYS_OPTION, by their code.
	/// </summary>
	public static class SysOption
	{
		/// <summary>
		/// The option's VALUE; null when the option is missing or has no value.
		/// </summary>
		public static string GetValue(string code)
		{
			object value = CustomDataService.ExecText(
				"select VALUE from SYS_OPTION where CODE = @CODE",
				CustomDataService.CreateSqlParameter("@CODE", SqlDbType.VarChar, code)).AsScalar();
			return value as string;
		}
	}
}
