/*
 * Looks up one ACCESS_POINT row by its MNEMOCODE on the shared replication connection with Dapper,
 * returning the first match or null if none exists.
 */
using System.Linq;
using System.Data.SqlClient;
using Dapper;
using System.Data;

namespace ReplicationLib
{
	public class ACCESS_POINT_DAL
	{
		public static ACCESS_POINT_DTO Load(string mnemocode)
		{
			const string sql = @"SELECT * FROM dbo.ACCESS_POINT WHERE MNEMOCODE = @MNEMOCODE";
			var conn = ralraRex.Replication.ReplicationConnection.Connection;
			return conn.Query<ACCESS_POINT_DTO>(sql, new { MNEMOCODE = mnemocode }, null, true, 30, CommandType.Text).FirstOrDefault();
		}
	}
}
